/*
 * A solid thing with hit points, an hp label, three crack overlays and destruction effects. Hits
 * lower Hp through the setter, which refreshes the label and cracks and starts destruction at
 * zero. DestroyVisual runs the overridable destroy step at most once; subclasses extend that step
 * with drops or explosions. On each wave the object checks whether it has reached the turret
 * platform.
 */
using System.Collections.Generic;
using UnityEngine;


public class SolidThingBreakable : SolidThing
{
    public TextMesh textHp;
    public GameObject DestroyVFX;
    public GameObject DestroyVFXGolden;
    public GameObject LightingVFXGolden;
    public const float VFX_zdepth = -0.4f;
    public SpriteRenderer cracks25;
    public SpriteRenderer cracks50;
    public SpriteRenderer cracks75;
    public  bool isLighted;

    public GameObject animationMesh;

    /// <summary>
    /// Keeps destruction to a single run even if Hp is set to zero again or a turret hit follows.
    /// </summary>
    private bool isDestroyed;

    public Color breakingColor = Color.white;

    public int Hp
    {
        get
        {
            return hp;
        }
        set
        {
            hp = value;
            // Destruction starts here, but the rest of the setter still updates the label, because
            // Destroy takes effect only at the end of the frame.
            if (hp <= 0)
            {
                DestroyVisual();
            }
            textHp.text = hp.ToString();
            // Thresholds are truncated: initialHp 10 gives 2, 5 and 7, so hp 4 shows cracks50 and
            // cracks75 but not cracks25.
            if (hp < (int)(0.25 * initialHp))
            {
                cracks25.enabled = true;
            }
            else
            {
                cracks25.enabled = false;
            }
            if (hp < (int)(0.5 * initialHp))
            {
                cracks50.enabled = true;
            }
            else
            {
                cracks50.enabled = false;
            }
            if (hp < (int)(0.75 * initialHp))
            {
                cracks75.enabled = true;
            }
            else
            {
                cracks75.enabled = false;
            }

            
        }
    }



    public override void OnHit(BulletBall ball)
    {
        // A lightning-storm ball destroys the object at once and marks it for the lightning
        // effect. A critical ball deals 2 damage; any other ball deals 1.
        if (ball.isLightingStorm)
        {
            isLighted = true;
            Hp = 0;
        }

        else  if (ball.IsCritical)
        {
           Hp -= 2;
        }
        else
        {
            Hp--;
        }
    }

    public  void Awake()
    {
        EventManager.OnNextWave.AddListener(OnNewWave);
    }

    public virtual void Start()
    {
        textHp.text = hp.ToString();
    }

    public override void OnNewWave()
    {
        base.OnNewWave();
        // The object counts as having reached the platform within 0.1 units above it.
        if (transform.position.y <= TurretPlatform.instance.PosY + 0.1f)
            TurretHit();

        // On each wave the sorting order becomes the negated, truncated y (y 3.7 gives -3),
        // replacing the order BlockMB set in Start.
        animationMesh.GetComponent<SpriteRenderer>().sortingOrder =  (int)-transform.position.y;

    }

    public void DestroyVisual()
    {
        if (!isDestroyed)
        {
            isDestroyed = true;

            OverridableDestroyVisualMethod();
        }

    }

    public virtual void TurretHit()
    {
        DestroyVisual();  
    }

    public virtual void OverridableDestroyVisualMethod()
    {
        // Leaves the block list, spawns the optional lightning effect half a unit lower and the
        // destroy effect at the VFX depth, then queues removal.
        BlockCreator.instance.blocks.Remove(gameObject);
        if (isLighted)
        {
            Instantiate(LightingVFXGolden, new Vector3(transform.position.x, transform.position.y - 0.5f, VFX_zdepth), Quaternion.identity);
        }
        Instantiate(DestroyVFX, new Vector3(transform.position.x, transform.position.y, VFX_zdepth), Quaternion.identity);
        Destroy(gameObject);
    }

}
