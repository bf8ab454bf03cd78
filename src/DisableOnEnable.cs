/*
 * Deactivates its own game object `time` seconds after each time it is enabled.
 */
using UnityEngine;

public class DisableOnEnable : MonoBehaviour
{
    public float time;
    void OnEnable()
    {
        Invoke("Hide", time);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
