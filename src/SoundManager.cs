/*
 * Plays sound effects across scenes, gated by the player's SFX toggle. Awake keeps this object
 * through scene loads, makes the first instance the shared one and destroys any later copy (which
 * first hands it the current data's SFX toggle, new after a progress restart). It
 * also copies the inspector theme into a static field, so static and instance callers read the
 * same clips and volumes. Start looks up the music and SFX toggles by name and has the music
 * manager apply its state. The static overloads play on a source the caller passes in; the
 * instance methods play on the manager's own source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public ToggleData musicToggle;
    public ToggleData sfxToggle;

    public SoundTheme soundTheme;
    public static SoundTheme SoundTheme;

    public AudioSource SoundSource;
    public AudioSource Music;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            instance.sfxToggle = ToggleData.GetDataByName("SFX");
            Destroy(gameObject);
            return;
        }

        SoundTheme = soundTheme;

        SoundSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        musicToggle = ToggleData.GetDataByName("MUSIC");
        sfxToggle = ToggleData.GetDataByName("SFX");
        MusicManager.instance.MusicTurnOnOff();
    }

    void Update()
    {
    }

    /// <summary>
    /// Resets pitch to 1 before playing, because the random-pitch overload leaves its pitch on the
    /// source.
    /// </summary>
    public static void PlaySFX(AudioSource ASource, AudioClip clip, float volume)
    {
        if (instance != null && instance.sfxToggle.toggle)
        {
            ASource.pitch = 1;
            ASource.volume = volume;
            ASource.PlayOneShot(clip);
        }
    }

    public static void PlaySFX(AudioSource ASource)
    {
        if(instance != null && instance.sfxToggle.toggle)
        {
            ASource.PlayOneShot(ASource.clip);
        }
    }

    /// <summary>
    /// A random pitch and volume on each call, for example pitch 0.9 to 1.1, make repeated sounds
    /// differ; both values stay on the source afterwards.
    /// </summary>
    public static void PlaySFX(AudioSource ASource, float minPitch, float maxPitch, float minVolume, float maxVolume)
    {
        if (instance != null && instance.sfxToggle.toggle)
        {

            float pitch = Random.Range(minPitch, maxPitch);
            float volume = Random.Range(minVolume, maxVolume);

            ASource.pitch = pitch;
            ASource.volume = volume;
            ASource.PlayOneShot(ASource.clip);

        }
    }

    public static void PlaySFX(AudioSource ASource, AudioClip[] clips)
    {
        if (instance != null && instance.sfxToggle.toggle && clips != null && clips.Length > 0)
        {
            // The int Range excludes its upper bound, so the index is 0 to Length-1.
            int clipIndex = Random.Range(0, clips.Length);

            ASource.PlayOneShot(clips[clipIndex]);

        }
    }

    public void PlaySoundOneShot(AudioClip clip, float volume)
    {
        if (sfxToggle.toggle)
        {
            SoundSource.pitch = 1;
            SoundSource.volume = volume;
            SoundSource.PlayOneShot(clip);
        }
    }

    public void PlaySound(AudioClip clip, float volume)
    {
        if (sfxToggle.toggle)
        {
            SoundSource.pitch = 1;
            SoundSource.volume = volume;

            // Unlike PlaySoundOneShot, this skips the clip while the source is already playing, so
            // rapid button presses don't stack.
            if (!SoundSource.isPlaying)
            {
                SoundSource.PlayOneShot(clip);
            }

        }
    }

    public void ButtonSound()
    {
        // The default button click uses the theme's backpack-open clip and volume.
        PlaySound(SoundTheme.BackPack_Open, SoundTheme.Backpack_Volume);
    }
    public void ButtonSound(AudioClip audioClip)
    {
        PlaySound(audioClip, 1);
    }
}
