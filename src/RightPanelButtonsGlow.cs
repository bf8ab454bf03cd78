/*
 * Stops the BlinkSinusoidUI on this object each time the OnShoot event is raised.
 */
using UnityEngine;

public class RightPanelButtonsGlow : MonoBehaviour {

  void StopBlinkink () {
    GetComponent<BlinkSinusoidUI> ().Stop ();
  }

  void Start () {
    EventManager.OnShoot.AddListener (StopBlinkink);
  }

  void Update () {

  }
}
