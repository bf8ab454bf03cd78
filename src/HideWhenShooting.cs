/*
 * Every physics step, hides the listed objects while the turret is in the chosen state and shows
 * them again in any other state.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideWhenShooting : MonoBehaviour
{
    public Transform[] objectToHide;
    public TurretStates state;

    private void FixedUpdate()
    {
	    if (Turret.instance.turretState == state)
	    {
            foreach (Transform obj in objectToHide)
            {
                obj.gameObject.SetActive(false);
            }
        }
	    else
	    {
            foreach (Transform obj in objectToHide)
            {
                obj.gameObject.SetActive(true);
            }
        }
    }
}
