/*
 * A breakable block that explodes when destroyed and damages every breakable thing within radius
 * on the LaserAim.blocks layers.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamitMB : SolidThingBreakable
{
    public float radius = 6;

    void Start()
    {
        base.Start();
    }

    public void Explode()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(transform.position, radius, LaserAim.blocks);

        for (int i = 0; i < collider2Ds.Length; i++)
        {
            SolidThingBreakable blockMB = collider2Ds[i].GetComponent<SolidThingBreakable>();

            if (blockMB != null)
            {
                // Each block in range loses half its initialHp, using integer division, so 5
                // becomes 2. At zero the Hp setter destroys it, so other dynamite caught here
                // explodes in turn. This block's own re-entry is stopped by the isDestroyed guard
                // in DestroyVisual.
                blockMB.Hp -= blockMB.initialHp / 2;
            }
        }

        DestroyVisual();
    }

    public override void OverridableDestroyVisualMethod()
    {
        base.OverridableDestroyVisualMethod();

        Explode();
    }

    void OnDestroy()
    {
        // Removes itself from the block list if it is still there.
        if (BlockCreator.instance.blocks.Contains(gameObject))
        {
            BlockCreator.instance.blocks.Remove(gameObject);
        }
    }
}
