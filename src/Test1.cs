/*
 * A component under B that logs the transform of anything it hits in 2D physics.
 */
using UnityEngine;

public class Test1 : B
{
    void Awake()
    {
    }

    void Start()
    {
        transform.position = transform.position;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.transform);
    }

    void OnDestroy()
    {
    }
}
