/*
 * Exposes a static instance field and a public AudioSource field, with empty lifecycle methods.
 */
using UnityEngine;

public class BackgroundSound : MonoBehaviour
{
    public static BackgroundSound instance;
    public AudioSource audioSource;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
