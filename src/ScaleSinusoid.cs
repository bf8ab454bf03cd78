/*
 * Pulses the object's scale each frame: an unclamped lerp weighted by a sine from -1 to 1 swings
 * it between start minus and start plus scaleVector.
 */
using UnityEngine;

public class ScaleSinusoid : MonoBehaviour
{
    private Vector3 newScale;
    public Vector3 scaleVector;
    public float speed = 1.45f;
    private Vector3 startScale;
    public float offset = 0;


    // Use this for initialization
    void Start()
    {
        startScale = transform.localScale;
        newScale = transform.localScale + scaleVector;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = Vector3.LerpUnclamped(startScale, newScale, Mathf.Sin(Time.time * speed + offset));
    }

}
