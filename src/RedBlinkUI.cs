/*
 * Flashes this UI Image toward a given color and then back to the color captured at Start, moving
 * one step per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RedBlinkUI : MonoBehaviour {

  Image spriteR;

  Color startColor;
  public float speed = 0.1f;
  public float delay = 0.2f;
  void Start () {

    spriteR = GetComponent<Image> ();
    startColor = spriteR.color;
  }

  IEnumerator IBlink (Color colorBlink) {
    // The bound 1 + delay keeps the loop going after t passes 1, where Lerp clamps and the color
    // holds at the target; at speed 0.1 and delay 0.2 each half lasts about 13 frames.
    for (float t = 0f; t <= 1 + delay; t += speed) {

      spriteR.color = Color.Lerp (spriteR.color, colorBlink, t);
      yield return null;
    }
    for (float t = 0f; t <= 1 + delay; t += speed) {

      spriteR.color = Color.Lerp (spriteR.color, startColor, t);
      yield return null;

    }
  }

  public void Blink (Color colorBlink) {
    StartCoroutine (IBlink (colorBlink));
  }
}
