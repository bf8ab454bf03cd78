/*
 * Plays the pick-up clip once for each PickUp call, spacing queued plays by timer2clock seconds.
 * During a heat window that each pickup restarts, the pitch rises by deltaPinch per frame up to
 * maxPitch. When the window ends, the pitch returns to 1.
 */
using UnityEngine;


public class BackpackAudio : MonoBehaviour
{
    private AudioSource aSource; 
    public float hearTimer = 0;
    public float heatTime = 2;

    public float pinch = 1;
    public float deltaPinch = 0.01f;
    public float maxPitch = 2;
    private bool heat = false;
    public float timer2 = 0;
    public float timer2clock = 0.03f;
    public int count = 0;
   

    void Start()
    {
        aSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (heat)
        {
            if (hearTimer > 0)
            {
                if (aSource.pitch >= maxPitch)
                {
                    aSource.pitch = maxPitch;
                }
                else
                {
                    aSource.pitch += deltaPinch;
                }

                hearTimer-=Time.deltaTime;

                // Queued plays drain only while the window is open; a count left over when it
                // closes carries into the next pickup.
                if (count > 0)
                {
                    Play();
                }
            }
            else
            {
                aSource.pitch = 1;
                heat = false;
            }
        }

    }

    public void PickUp()
    {
        count ++;
        heat = true;
        hearTimer = heatTime;
    }


    private void Play()
    {
        // When timer2 is at zero, a play happens at once. Three quick pickups with a clock of 0.03
        // play at about 0, 0.03 and 0.06 seconds.
        if (timer2 > 0)
        {
            timer2 -= Time.deltaTime;
        }
        else
        {
            count--;
            aSource.PlayOneShot(SoundManager.SoundTheme.pickUp);
            timer2 = timer2clock;
        }
    }
    

}
