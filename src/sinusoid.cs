/*
 * Swings the local position back and forth along moveVector around its start point. The unclamped
 * lerp with a sine factor reaches both start + moveVector and start - moveVector.
 */
using UnityEngine;

public class sinusoid : MonoBehaviour
{

	public float speed = 1.45f;
    Vector3 newPos;
    public Vector3 moveVector;
    public float offset;
	
    Vector3 startPos;

	void Start ()
    {
        startPos = transform.localPosition;
        newPos = transform.localPosition + moveVector;
    }
	
	void Update ()
    {
        // Speed 1.45 gives a full swing about every 4.33 s (2π / 1.45), and offset shifts the
        // phase so objects can move out of step.
        transform.localPosition = Vector3.LerpUnclamped(startPos,newPos, Mathf.Sin(Time.time * speed + offset));
    }
}
