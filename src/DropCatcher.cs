/*
 * A static target that drops fly toward, and the source of their arrival sound. A coin gets the
 * gold coin clip, and any other drop resets volume and pitch and passes the clips array to
 * SoundManager.
 */
using UnityEngine;

public class DropCatcher : MonoBehaviour
{

    public static DropCatcher instance;
    AudioSource sfx;
    public AudioClip[] clips;
    public AudioClip[] clipCoint;
    void Awake()
    {
        instance = this;
        sfx = GetComponent<AudioSource>();
    }

    public void PlaySfx(bool coin)
    {
        if (coin)
        {
            sfx.clip = SoundManager.SoundTheme.GoldCoin;
            SoundManager.PlaySFX(sfx,1,1,.2f,.4f);
        }
        else
        {
            sfx.volume = 1.3f;
            sfx.pitch = 1f;
            SoundManager.PlaySFX(sfx, clips);
        }

    }

}
