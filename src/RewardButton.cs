/*
 * Shows a reward item and its count on a button and moves the reward into the backpack when the
 * button is pressed. Setting DropDs swaps the icon sprite and hides the icon on null. Setting
 * Count toggles the count label and also clears the item when the count is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardButton : MonoBehaviour {

  public Text countText;
  public Image itemImage;
  [HideInInspector]
  public DropD dropDs;
  public DropD DropDs {
    get { return dropDs; }
    set {
      dropDs = value;
      if (value == null) {
        itemImage.sprite = null;
        itemImage.gameObject.SetActive (false);

      } else {
        itemImage.sprite = value.sprite;
        itemImage.gameObject.SetActive (true);
      }
    }
  }

  int count;
  public int Count {
    get { return count; }
    set {
      count = value;
      if (count > 0) {
        countText.gameObject.SetActive (true);
      } else {
        countText.gameObject.SetActive (false);
        // Clearing the item here means a zero count always leaves an empty icon.
        DropDs = null;
      }
      countText.text = value.ToString ();
    }
  }

  public void Start () {

  }

  int itemsLeft;

  public void ActivateButton (DropD _dropd, int _count) {
    DropDs = _dropd;
    Count = _count;
    GetComponent<Button> ().interactable = true;
  }

  /// <summary>
  /// Backpack.AddItem reports in itemsLeft how many items did not fit. When everything fits, the
  /// button is disabled and cleared. When some are left over, a no-space sound plays and the button
  /// keeps the leftover count so the player can take them later.
  /// </summary>
  public void TakeRewardButton () {
    if (count > 0) {
      Backpack.main.AddItem (DropDs, count, out itemsLeft);
      if (itemsLeft == 0) {
        GetComponent<Button> ().interactable = false;
        DropDs = null;
        Count = 0;
      }
      if (itemsLeft > 0) {
        SoundManager.PlaySFX (Backpack.main.sfx);
        SoundManager.instance.PlaySound (SoundManager.SoundTheme.slotNoSpace, 1f);
      }
      Count = itemsLeft;
    }
  }
}
