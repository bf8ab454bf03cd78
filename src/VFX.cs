/*
 * A one-shot effect that picks a random pitch and volume at wake and plays one random clip at
 * start if SFX is on. It destroys itself after 4 seconds, or as soon as it is disabled.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VFX : MonoBehaviour
{
    ParticleSystem vfxPs;
    AudioSource sfx;
    public AudioClip[] clips;

    [Header("Randomize")]
    public float minPitch = 1;
    public float maxPitch = 1;
    public float minVolume = 1;
    public float maxVolume = 1; 

    void Awake()
    {
        float pitch = Random.Range(minPitch, maxPitch);
        float volume = Random.Range(minVolume, maxVolume);

        sfx = GetComponent<AudioSource>();
        vfxPs = GetComponent<ParticleSystem>();

        sfx.pitch = pitch;
        sfx.volume = volume;

        Destroy(this.gameObject, 4);
    }

    void Start ()
    {
        SoundManager.PlaySFX(sfx, clips);
    }

    void OnDisable()
    {
        Destroy(this.gameObject);
    }
}
