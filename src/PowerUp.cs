/*
 * Base pickup hit by bullets. Each hit lowers hp by one, and at zero the pickup leaves the block
 * list and is destroyed. A new wave that finds it at or below the turret platform removes it the
 * same way. Subclasses set hp in Start and add effects in OnHit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerUp : ThingMB
{
    void Awake()
    {
        EventManager.OnNextWave.AddListener(OnNewWave);
    }

    public virtual  void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<BulletBall>() != null)
        {
            // A ball that arrives when hp is already zero removes the pickup without calling
            // OnHit, so no subclass effect runs.
            if (hp > 0)
            {
                OnHit(collision.GetComponent<BulletBall>());
            }
            else
            {           
                Destroy();
            }
            
        } 
    }

    public override void OnHit(BulletBall ball)
    {
        hp--;
        if (hp <= 0)
        {
            Destroy();
        }
    }

    public override void OnNewWave()
    {
        if (transform.position.y <= TurretPlatform.instance.PosY + 0.1f)
        {
            Destroy();
        }
    }

    void Destroy()
    {
        // Leaves BlockCreator's block list as well as destroying the object.
        BlockCreator.instance.blocks.Remove(gameObject);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        
    }
}
