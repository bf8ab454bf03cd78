/*
 * Scrolls the road texture forward by one delta step per wave. Each OnNextWave raises the target
 * nextU. LateUpdate then advances u at a rate tied to ThingMovingDown.moveDownSpeed until it
 * reaches the target, writing u as the vertical main-texture offset.
 */
using UnityEngine;

public class RoadUVSlider : MonoBehaviour {

  Renderer r;
  public float u;
  public float nextU;

  public bool move;
  Vector2 uvOffset = Vector2.zero;
  float delta = 0.05f;

  void Start () {
    EventManager.OnNextWave.AddListener (OnNewWave);
    r = GetComponent<Renderer> ();
  }

  void LateUpdate () {

    if (move) {
      if (u < nextU) {
        u += ThingMovingDown.moveDownSpeed * Time.deltaTime * delta;
      } else {
        // The last step can overshoot, so u is snapped to nextU before motion stops.
        u = nextU;
        move = false;
      }

      uvOffset = new Vector2 (0, u);

      if (r.enabled) {
        // Writing to sharedMaterial changes the offset for every renderer that uses this material.
        r.sharedMaterial.SetTextureOffset ("_MainTex", uvOffset);
      }
    }

  }

  void OnNewWave () {
    nextU += delta;
    move = true;
  }
}
