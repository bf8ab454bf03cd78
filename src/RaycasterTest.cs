/*
 * Logs a fixed message each time this object receives a pointer click through the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class RaycasterTest : MonoBehaviour, IPointerClickHandler {
  public void OnPointerClick (PointerEventData eventData) {
    print ("fdgfdg");
  }

  void Start () {

  }

  void Update () {

  }
}
