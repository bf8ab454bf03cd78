using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFX : MonoBehaviour
{
    AudioSource aSource;


    // Use this for initialization
    void Awake()
    {
        Init();
    }
    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        if (aSource == null)
        {
            aSource = this.GetComponent<AudioSource>();
            aSource.mute = !SoundManager.instance.sfxToggle.toggle; 
        }
}

    // Update is called once per frame
    void Update()
    {

    }
}
