/*
 * Flashes this mesh's material toward a given color and then back to the color it had at Start,
 * moving one step per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedBlinkMaterial : MonoBehaviour {

  Material material;

  Color startColor;
  public float speed = 0.1f;

  void Start () {

    material = GetComponent<MeshRenderer> ().material;

    startColor = material.color;
  }

  IEnumerator IBlink (Color colorBlink) {
    // Each half runs about 1/speed + 1 frames (eleven at speed 0.1), and lerping from the current
    // color with a growing t eases toward the target.
    for (float t = 0f; t <= 1; t += speed) {

      material.color = Color.Lerp (material.color, colorBlink, t);
      yield return null;
    }
    for (float t = 0f; t <= 1; t += speed) {

      material.color = Color.Lerp (material.color, startColor, t);
      yield return null;

    }
  }

  public void Blink (Color colorBlink) {
    StartCoroutine (IBlink (colorBlink));
  }
}
