using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedBlinkMaterial : MonoBehaviour {

  Material spriteR;

  Color startColor;
  public float speed = 0.1f;

  void Start () {

    spriteR = GetComponent<MeshRenderer> ().material;

    startColor = spriteR.color;
  }

  IEnumerator IBlink (Color colorBlink) {
    for (float t = 0f; t <= 1; t += speed) {

      spriteR.color = Color.Lerp (spriteR.color, colorBlink, t);
      yield return null;
    }
    for (float t = 0f; t <= 1; t += speed) {

      spriteR.color = Color.Lerp (spriteR.color, startColor, t);
      yield return null;

    }
  }

  public void Blink (Color colorBlink) {
    StartCoroutine (IBlink (colorBlink));
  }
}
