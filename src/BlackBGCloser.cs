/*
 * Deactivates the assigned object whenever Escape is pressed.
 */
using UnityEngine;

public class BlackBGCloser : MonoBehaviour
{
    public GameObject objToHide;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            objToHide.SetActive(false);
        }
    }
}
