/*
 * While enabled, lowers the music to 0.2, then after startTimeUpVolume seconds adds 0.01 every
 * startTimeUpVolumeRate seconds. Disabling sets it back to 1. With the defaults it reaches full
 * volume in 80 steps, about 4 seconds.
 */
using UnityEngine;

public class SoundVolumeDown : MonoBehaviour {
    public AudioSource backGroundMusic;

    public float startTimeUpVolume = 3;
    public float startTimeUpVolumeRate = 0.05f;

    void OnEnable () {
        backGroundMusic = SoundManager.instance.Music;
        backGroundMusic.volume = 0.2f;

        InvokeRepeating("UpVolume", startTimeUpVolume, startTimeUpVolumeRate);
    }

    void OnDisable () {
        CancelInvoke("UpVolume");
        backGroundMusic.volume = 1;
    }

    void UpVolume()
    {
        backGroundMusic.volume = backGroundMusic.volume + 0.01f;
    }

    void Update () {
    }
}
