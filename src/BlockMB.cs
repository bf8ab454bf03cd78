/*
 * A breakable block that, when destroyed, sends each of its drops to the backpack and spawns a
 * flying drop object for each item, with twice the drops when a golden bullet was the last hit.
 * OnHit sets the lucky flag before the base class lowers Hp, so the flag already reflects the
 * killing hit when the destroy path reaches OverridableDestroyVisualMethod. When the saved level
 * is in shooting state, Start treats a block already at or below the turret platform as a turret
 * hit. UpdateBlock copies the sprite and the crack tint from blockD.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockMB : SolidThingBreakable
{

    public BlockD blockD;
    public Animation anim;
    bool isLucky;
    public GameObject textObject;

    [Header("Passive/Static")]
    public GameObject dropSample;
    public int cantFitlItemsNumber;

    Drop drop;

    public override void Start()
    {
        base.Start();
        anim = animationMesh.GetComponent<Animation>();
        // The order gets lower as the wave level and the y position rise: at wave 3 and y 5.4 it
        // is -3 - (20 + 5) = -28.
        animationMesh.GetComponent<SpriteRenderer>().sortingOrder = - LevelManager.WaveLevel - (20 + (int)(transform.position.y));
        if (SaveLoad.Instance.loadingData.levelData.isShooting)
        {
            if (transform.position.y <= TurretPlatform.instance.PosY + 0.1f)
            {
                TurretHit();
            }
        }
    }

    public void UpdateBlock()
    {
        if (blockD != null)
        {
            animationMesh.GetComponent<SpriteRenderer>().sprite = AtlasManager.DropAndBlocks.GetSprite(blockD.sprite.name + "");
            cracks25.GetComponent<SpriteRenderer>().color = blockD.cracksColor;
            cracks50.GetComponent<SpriteRenderer>().color = blockD.cracksColor;
            cracks75.GetComponent<SpriteRenderer>().color = blockD.cracksColor;
        }
    }

    public override void OnHit(BulletBall bullet)
    {
        if (blockD != null)
        {
            // Only a golden bullet on a block with at least one drop counts as lucky, and any
            // other hit clears the flag, so only the last hit before destruction decides.
            if (bullet.IsGolden && blockD.drops != null && blockD.drops.Length > 0)
            {
                isLucky = true;
            }
            else
            {
                isLucky = false;
            }
        }
        base.OnHit(bullet);
    }



    public override void TurretHit()
    {
        // TextSpawner reads a static template, so it is set just before spawning.
        TextSpawner.go = textObject;
        TextSpawner.Spawn(transform.position - Vector3.up);
        HPBar.hpBarInstance.HP--;
        DestroyVisual();
    }

    public override void OverridableDestroyVisualMethod()
    {
        // The base step runs first and queues Destroy(gameObject). Unity removes the object only
        // at the end of the frame, so the drop loop below still runs.
        base.OverridableDestroyVisualMethod();

        if (blockD != null && blockD.drops != null)
        {
            int multiplyer;

            if (isLucky)
            {
                multiplyer = 2;
            }
            else
            {
                multiplyer = 1;
            }

            // j counts drops across both loops so each one waits a little longer: two drops on a
            // lucky hit give four objects with 0.3, 0.6, 0.9 and 1.2 extra seconds.
            int j = 0;

            for (int i = 0; i < blockD.drops.Length; i++)
            {
                for (int n = 0; n < multiplyer; n++)
                {
                    j++;

                    // Items go into the backpack one at a time, right away. A spawned drop for an
                    // item that did not fit is flagged outOfSpace, so it does not fly to the
                    // catcher.
                    Backpack.main.AddItem(blockD.drops[i], 1, out cantFitlItemsNumber);
                    GameObject dropObject = Instantiate(dropSample, transform.position, Quaternion.identity);
                    drop = dropObject.GetComponent<Drop>();
                    drop.dropD = blockD.drops[i];
                    drop.extraWaitTime = 0.3f * j;
                    drop.UpdateVisual();
                    if (cantFitlItemsNumber > 0)
                    {
                        drop.outOfSpace = true;
                    }
                }
            }
        }

        // On a lucky kill the golden effect is added to the regular one the base class already
        // spawned.
        if (isLucky)
        {
            Instantiate(DestroyVFXGolden, new Vector3(transform.position.x, transform.position.y, VFX_zdepth), Quaternion.identity);
        }
    }

}
