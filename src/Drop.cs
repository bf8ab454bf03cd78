/*
 * A dropped item that scatters to a point near its spawn, then flies to the DropCatcher and is
 * destroyed there with a sound. A timer counts down from waitTime. While the timer is between half
 * of waitTime and waitTime, the drop eases toward its scatter point. Below half, it flies to the
 * catcher. A drop marked outOfSpace stays where it is unless it is gold. It retries the backpack
 * after each slot drag, and it fades and then disappears after two wave events.
 */
using UnityEngine;
using UnityEngine.Events;

public class Drop : MonoBehaviour
{
    public bool outOfSpace = false;
    public DropD dropD;

    public GameObject vfx;

    public static float explodeSpeed = 20;
    public static float catchSpeed = 20;

    Vector3 startPos;
    SpriteRenderer sprite;

    public float extraWaitTime;

    Vector3 newPos;
    public float Zoffset = -0.22f;

    int cantFitlItemsNumber;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        SlotMB.EndDragEvent.AddListener(TryToPutItDelay);
        EventManager.OnRestart.AddListener(OnRestart);

        EventManager.OnNextWave.AddListener(Damaging);


        // Seeding Unity's shared random generator with the instance id gives each drop its own
        // scatter point, 0.3 units away in a random direction. This reseeds the generator for all
        // other code as well.
        Random.InitState(GetInstanceID());
        startPos = transform.position + Random.onUnitSphere * .3f;
        startPos.z = Zoffset;
        // The timer is taken from waitTime here, before Start adds extraWaitTime.
        timer = waitTime;
    }

    public void UpdateVisual()
    {
        GetComponent<SpriteRenderer>().sprite = AtlasManager.DropAndBlocks.GetSprite(dropD.sprite.name + "");
    }

    void Start()
    {
        // Because the timer was already set in Awake, the extra time raises the half-way threshold
        // rather than lengthening the countdown. With extra 0.3, waitTime becomes 0.8, and the
        // drop starts flying once the timer, starting at 0.5, falls below 0.4.
        waitTime = waitTime + extraWaitTime;
    }


    public float waitTime = .5f;
    float timer = 1;
    int hp = 2;
    void Update()
    {



        if ((timer >= waitTime * .5f) && (timer <= waitTime))
        {
            transform.position = Vector3.Lerp(transform.position, startPos, explodeSpeed * Time.deltaTime);

        }

        if (timer < waitTime * .5f)
        {
            // An out-of-space drop stays put unless its title is Gold. Titles are compared through
            // their string hash codes.
            if (!outOfSpace || dropD.title.GetHashCode() == "Gold".GetHashCode())
            {
                transform.position = Vector3.MoveTowards(transform.position, DropCatcher.instance.transform.position, catchSpeed * Time.deltaTime);
                // The drop counts as caught within about 0.32 units of the catcher (square root of
                // 0.1), measured in x and y only.
                if (Vector2.SqrMagnitude(DropCatcher.instance.transform.position - transform.position) < .1f)
                {
                    if (dropD.title.GetHashCode() == "Gold".GetHashCode())
                    {
                        DropCatcher.instance.PlaySfx(true);
                    }
                    else
                    {
                        DropCatcher.instance.PlaySfx(false);
                    }

                    Destroy(gameObject);
                }
            }
        }
        else
        {
            // The timer stops counting once it falls below half of waitTime.
            timer -= Time.deltaTime;
        }

    }

    void OnRestart()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Each end of a slot drag schedules another backpack attempt 0.5 s later. The drop is
    /// destroyed only if the item fit.
    /// </summary>
    void TryToPutItDelay()
    {
        Invoke("TryToPutIt", .5f);
    }

    void TryToPutIt()
    {
        Backpack.main.AddItem(dropD, 1, out cantFitlItemsNumber);
        if (cantFitlItemsNumber <= 0)
        {
            Destroy(gameObject);
        }
    }

    void Damaging()
    {
        // hp starts at 2. The first wave makes the drop half transparent, and the second destroys
        // it with a VFX and the backpack sound.
        hp--;

        if (hp <= 0)
        {
            GameObject vfxObject = Instantiate(vfx, transform.position, Quaternion.identity);
            vfxObject.AddComponent<VFX>();
            SoundManager.PlaySFX(Backpack.main.sfx);
            Destroy(gameObject);
        }

        else
        {
            sprite.color = new Color(1, 1, 1, .5f);
        }
    }
}
