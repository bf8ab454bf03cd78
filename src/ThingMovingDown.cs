/*
 * Moves its object one unit down on each wave event at moveDownSpeed. If startInitiate is set and
 * it is not the first wave, it also moves once at Start. While LevelManager.isDead is set,
 * movement pauses.
 */
using UnityEngine;

public class ThingMovingDown : MonoBehaviour
{
    public static float moveDownSpeed = 4;

    [HideInInspector]
    public Vector3 finalPos;
    bool moving;
    public bool startInitiate = true;

    public void Awake()
    {
        EventManager.OnNextWave.AddListener(OnNewWave);
    }

    public void Start()
    {
        if (startInitiate)
        {
            if (!LevelManager.isFirstWave)
            {
                MakeMove();
            }

        }
    }


    public void MakeMove()
    {
        finalPos = transform.position;
        // The target is measured from the current position, so a wave arriving mid-move sets it
        // one unit below wherever the object is at that moment.
        finalPos.y = finalPos.y - 1f;
        moving = true;
    }

    public virtual void Update()
    {
        if (moving && !LevelManager.isDead)
        {
            if (transform.position.y >= finalPos.y)
            {
                // MoveTowards never passes finalPos, so the object settles exactly on the target.
                transform.position = Vector3.MoveTowards(transform.position, finalPos, moveDownSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = finalPos;
                moving = false;
            }
        }
    }


    public void OnNewWave()
    {
        MakeMove();
    }


}
