/*
 * Turns a drag over the playground sprite into a turret shot. Starting a drag while the turret is
 * Ready hides the right panel and the next-wave button and switches the turret to Aiming. While
 * dragging, the sprite is tinted with failColor whenever the pointer is over anything but the
 * playground. Dropping on it fires, and ending the drag restores the GUI and returns the turret to
 * Ready if the pointer was off the playground.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Playground : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler {

  /// <summary>
  /// Set in Awake, so the last Playground to wake becomes the shared instance.
  /// </summary>
  public static Playground instance;
  public bool cursorOnPlayground;
  public Color failColor = new Color (1, 0, 0, 0.3f);
  SpriteRenderer image;

  void Awake () {
    instance = this;
  }

  void Start () {
    image = GetComponent<SpriteRenderer> ();

    image.color = Color.clear;
  }

  public void OnBeginDrag (PointerEventData eventData) {
    if (Turret.instance.turretState == TurretStates.Ready) {
      GUIManager.instance.rightPanel.SetActive (false);
      GUIManager.instance.nextWaveButton.gameObject.SetActive (false);
      cursorOnPlayground = false;
      Turret.instance.turretState = TurretStates.Aiming;
    }

  }

  public void OnDrag (PointerEventData eventData) {
    if (Turret.instance.turretState == TurretStates.Aiming) {
      // The first hovered object that is not this playground marks the position invalid and stops
      // the scan, so the pointer counts as on the playground only if every hovered object is this
      // one; an empty list leaves the previous state.
      foreach (GameObject go in eventData.hovered) {
        if (go == this.gameObject) {
          cursorOnPlayground = true;
          image.color = Color.clear;
        } else {
          image.color = failColor;
          cursorOnPlayground = false;
          break;
        }
      }
    }
  }

  public void OnDrop (PointerEventData eventData) {
    if (Turret.instance.turretState == TurretStates.Aiming) {
      Turret.instance.Fire ();
    }
  }
  public void OnEndDrag (PointerEventData eventData) {
    GUIManager.instance.rightPanel.SetActive (true);
    GUIManager.instance.nextWaveButton.gameObject.SetActive (true);
    image.color = Color.clear;
    // Fire has already moved the turret to Shooting on a valid drop, so only a cancelled aim is
    // reset to Ready here.
    if (!cursorOnPlayground && Turret.instance.turretState == TurretStates.Aiming) {
      Turret.instance.turretState = TurretStates.Ready;
    }

  }

}
