/*
 * Scrolls the credits down from the top on its own. It pauses while a drag or fling moves the
 * scroll faster than 1, and each enable resets it to the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class Titles : MonoBehaviour
{
    ScrollRect scroll;
    public float speed = 1;

    void OnEnable()
    {
        Init();
    }

    void Start ()
    {
        Init();
    }

    void Init ()
    {
        scroll = GetComponent<ScrollRect>();
        scroll.verticalNormalizedPosition = 1;
    }

    void Update () 
    {
        if(scroll.velocity.magnitude <= 1)
        {
            scroll.verticalNormalizedPosition -= Time.deltaTime * speed;
        }
    }
}
