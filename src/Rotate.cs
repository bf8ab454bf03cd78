/*
 * Turns the object by rotateVector times speedMultiplier degrees on every physics step, so the
 * rate depends on the fixed timestep.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
  public Vector3 rotateVector = new Vector3 (0, 1, 0);
  public float speedMultiplier = 1;
  void FixedUpdate () {
    transform.Rotate (rotateVector * speedMultiplier);
  }
}
