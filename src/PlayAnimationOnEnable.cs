/*
 * Fetches the Animation component each time the object is enabled and plays its default clip.
 */
using UnityEngine;

public class PlayAnimationOnEnable : MonoBehaviour
{
    Animation anim; 
    void OnEnable()
    {
        anim = GetComponent<Animation>();
        anim.Play();
    }

    void Start()
    {

    }

    void Update()
    {
    }
}
