/*
 * Runs a prize wheel. InitializeRoulette builds one pie-slice image per entry of the selected
 * chance table, sized by that entry's share of the total weight. SpinButton first picks the winner
 * by a random number in [0,1] against cumulative shares, then animates the arrow to that fraction
 * of a turn plus extra full spins. FinishedSpinning hands the prize to the reward button. Every
 * rateOffer seconds MakeOffer may pick a different table unlocked at the player's level and shows
 * the offer icon.
 */
using System.Collections;
using System.Collections.Generic;
using SubjectNerd.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class Roulette : MonoBehaviour {
  [System.Serializable]
  public class RouletteChancesTypes {
    public int minPlayerLevel;

    [Reorderable]
    public RouletteChances[] chances;
  }

  [System.Serializable]
  public class RouletteChances {
    public DropD drop;
    public int chance = 100;
    public int count = 10;

    public RouletteChances () {
      drop = null;
      chance = 100;
      count = 10;
    }
  }

  [Reorderable]
  public Color[] colors;

  [Reorderable]
  public RouletteChancesTypes[] chanceType;
  RouletteChances[] chances;

  public GameObject[] chanceObjects;

  /// <summary>
  /// Number of extra full turns the arrow makes before landing.
  /// </summary>
  public int spins = 3;

  public RewardButton rewardButton;
  public GameObject spinButtons;
  public Transform chancesGroup;
  public GameObject sample;
  public static Roulette instance;

  void Awake () {
    instance = this;
  }
  void Start () {
    InitializeRoulette ();
    InvokeRepeating ("MakeOffer", rateOffer, rateOffer);
  }

  void OnEnable () {
  }
  public float rateOffer = 60;
  void MakeOffer () {
    // Returns early unless some other table is unlocked, which guarantees that the reroll loop
    // below can finish.
    if (!System.Array.Exists (chanceType, c => c != chanceType[offerNumber] && c.minPlayerLevel <= LevelCounter.Level)) return;
    offerIcon.SetActive (true);
    oldOfferNumber = offerNumber;
    offerNumber = Random.Range (0, chanceType.Length);
    // Rerolls until the pick is unlocked at the current level and differs from the previous offer.
    while (chanceType[offerNumber].minPlayerLevel > LevelCounter.Level || oldOfferNumber == offerNumber) {
      offerNumber = Random.Range (0, chanceType.Length);
    }
  }

  public Transform arrow;

  public AnimationCurve anim;
  public float random;
  int finalDegree;
  int degree;
  bool spinning;

  int offerNumber;
  int oldOfferNumber;

  public GameObject offerIcon;

  public void InitializeRoulette () {

    // offerNumber starts at 0, so the first build uses the first table.
    chances = chanceType[offerNumber].chances;
    sum = 0;
    foreach (RouletteChances item in chances) {
      sum += item.chance;
    }

    // Old slices are destroyed first so that rebuilding does not stack new images over old ones.
    if (chanceObjects.Length > 0) {
      foreach (GameObject go in chanceObjects) {
        Destroy (go);
      }
    }

    chanceObjects = new GameObject[chances.Length];
    float oldNumb = 0;
    float newNumb = 0;

    for (int i = 0; i < chanceObjects.Length; i++) {
      chanceObjects[i] = Instantiate (sample, sample.transform.position, Quaternion.identity, chancesGroup);
      chanceObjects[i].SetActive (true);
    }
    // Fills run from the last entry backward and accumulate, so entry 0 always reaches 1. With
    // weights 50, 30 and 20, the fills are entry 2 = 0.2, entry 1 = 0.5 and entry 0 = 1.0. Later
    // siblings draw over earlier ones, so each entry shows as its own band.
    for (int i = chanceObjects.Length - 1; i >= 0; i--) {

      oldNumb = newNumb;
      newNumb = oldNumb + (chances[i].chance * 1f / sum);
      chanceObjects[i].GetComponent<Image> ().fillAmount = newNumb;
      chanceObjects[i].GetComponent<Image> ().color = colors[i];
      chanceObjects[i].GetComponent<ChanceSample> ().sprite.sprite = chances[i].drop.sprite;
      chanceObjects[i].GetComponent<ChanceSample> ().text.text = chances[i].count.ToString ();
      // Points the label at the middle of its band: 360 × (cumulative end − half its share). For
      // entry 1 above, that is 360 × (0.5 − 0.15) = 126°.
      chanceObjects[i].GetComponent<ChanceSample> ().transformation.rotation = Quaternion.Euler (0, 0, 360 * (newNumb - chances[i].chance / (sum * 2f)));
      // Resets the icon's world rotation so it stays upright however its label is turned.
      chanceObjects[i].GetComponent<ChanceSample> ().sprite.gameObject.transform.rotation = Quaternion.Euler (Vector3.zero);
    }
  }

  DropD dropDWinner;
  int winCount;
  int sum;

  void Spin () {

    random = Random.Range (0f, 1f);

    float oldNumb = 0;
    float newNumb = 0;
    // Cumulative bounds run in index order. With 50, 30 and 20, a roll of 0.6 falls in (0.5, 0.8)
    // and wins entry 1. A roll exactly on a bound matches nothing and keeps the previous winner.
    for (int i = 0; i < chanceObjects.Length; i++) {
      oldNumb = newNumb;
      newNumb = oldNumb + (chances[i].chance * 1f / sum);
      if (random > oldNumb && random < newNumb) {
        dropDWinner = chances[i].drop;
        winCount = chances[i].count;
        return;
      }
    }
  }

  void Update () {
    // The Space key spins only in testing mode.
    if (Game.instance.isTesting) {
      if (Input.GetKeyDown (KeyCode.Space)) {
        SpinButton ();
      }
    }
  }

  public float time;

  void SpinVisual () {
    degree = 0;
    // For example, 3 spins and random 0.25 give 1080 + 90 = 1170 degrees.
    finalDegree = 360 * spins + (int) (360 * random);
    time = 0;

    // Cancels any spin still animating before a new one starts.
    StopAllCoroutines ();
    StartCoroutine (Spinning ());
  }

  public void SpinButton () {
    Spin ();
    SpinVisual ();
  }

  public float speed = .001f;
  /// <summary>
  /// time rises to 1 at speed per second, shaped by the anim curve, and the negative z angle turns
  /// the arrow clockwise. The loop ends when time reaches 1, because FinishedSpinning stops all
  /// coroutines, including this one.
  /// </summary>
  IEnumerator Spinning () {
    while (degree < finalDegree) {
      yield return null;
      time = Mathf.Clamp01 (time + Time.deltaTime * speed);
      arrow.transform.rotation = Quaternion.Euler (0, 0, -Mathf.Lerp (0, finalDegree, anim.Evaluate (time)));
      if (time >= 1) {
        FinishedSpinning ();
      }
    }
  }

  public CanvasGroup buttons;
  /// <summary>
  /// Gives the stored winner and count to the reward button and re-enables the button group.
  /// </summary>
  public void FinishedSpinning () {
    rewardButton.gameObject.SetActive (true);
    rewardButton.ActivateButton (dropDWinner, winCount);
    buttons.interactable = true;
    StopAllCoroutines ();
  }
}
