/*
 * Drives the ball launcher through a state cycle run in FixedUpdate. Aiming points the gun at the
 * mouse within a clamped cone. Fire switches to Shooting, a coroutine releases loadedBalls balls
 * 0.1 s apart and then sets Waiting, and the gun eases back upright until enough balls are on the
 * floor. Moving then slides the turret to NextPoint, after which it re-arms to Ready and raises
 * OnNextWave. The ball pool grows to MaximumBalls and is reused, and position, power-ups and
 * isShooting are copied into SaveLoad's level data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Turret : MonoBehaviour {
  public static Turret instance;
  public float ballSpeed = 10;
  /// <summary>
  /// Extra static references to this turret and its GameObject, set in Awake alongside instance.
  /// </summary>
  public static Turret TurretS;
  public static GameObject TurretGO;
  public static float fireRate = 0.05f;
  public GameObject lazerGO;
  public GameObject nextPosObj;
  public static GameObject NextPosObj;
  public static Vector3 NextPoint;
  int onFloorCount;

  int shootingCount;

  /// <summary>
  /// The label shows maximum / balls on the floor, and a value below 1 leaves the label unchanged.
  /// </summary>
  public int OnFloorCount {
    get { return onFloorCount; }
    set {
      onFloorCount = value;
      if (value >= 1) {
        BulletCounter.Text.text = MaximumBalls.ToString () + "/" + onFloorCount.ToString ();
      }
    }
  }

  public int ShootingCount {
    get { return shootingCount; }
    set {
      shootingCount = value;
      // The label shows maximum / balls not yet launched; with a maximum of 10 and 3 shot it reads
      // "10/7".
      BulletCounter.Text.text = MaximumBalls.ToString () + "/" + (MaximumBalls - shootingCount).ToString ();
    }
  }

  public GameObject sphereBulletSample;
  public List<GameObject> sphereBullets;

  Transform sphereGroup;
  public static float angle = 90;
  public TurretStates turretState;
  public int loadedBalls;

  public int MaximumBalls {
    // Recomputed on every read, so ability upgrades and power-ups take effect without a refresh.
    get { return AbilitiesHolder.instance.GetValue (AbilityType.ballsCount) + PowerUpHP; }
  }

  int powerUpHP;

  public int PowerUpHP {
    get { return powerUpHP; }
    set {
      powerUpHP = value;
      BulletCounter.Text.text = MaximumBalls.ToString () + "/" + MaximumBalls.ToString ();
    }
  }

  void Awake () {
    sfx = GetComponent<AudioSource> ();
    instance = this;
    EventManager.OnRestart.AddListener (OnRestart);
    TurretS = this;
    TurretGO = this.gameObject;
  }
  AudioSource sfx;

  public void LoadTurret () {
    PowerUpHP = SaveLoad.Instance.loadingData.levelData.ballsCount;
    Vector3 pos = SaveLoad.Instance.loadingData.levelData.playerPos.V3;
    // NextPoint starts at the saved position so the turret does not move after loading.
    transform.position = NextPoint = pos;
    nextPosObj.transform.position = new Vector3 (pos.x, pos.y, nextPosObj.transform.position.z);
  }

  public void Save () {
    SaveLoad.Instance.loadingData.levelData.ballsCount = powerUpHP;
    SaveLoad.Instance.loadingData.levelData.playerPos.V3 = transform.position;
    SaveLoad.Instance.loadingData.levelData.isShooting = isShooting;
  }

  public void OnRestart () {
    StopAllCoroutines ();
    // Parks the next-position marker off-screen at (-100,-100).
    nextPosObj.transform.position = new Vector3 (-100, -100, nextPosObj.transform.position.z);
    transform.position = new Vector3 (4, 0, 0);
    PowerUpHP = 0;
    foreach (BulletBall b in bulletBalls) {
      b.gameObject.SetActive (false);
      b.transformCached.position = transform.position;
    }

    InitializeGun ();
  }

  public void Fire () {
    turretState = TurretStates.Shooting;
    GUIManager.instance.UpdateGUI ();
    EventManager.OnShoot.Invoke ();
    loadedBalls = MaximumBalls;
    LaserShoot ();
  }

  void LaserShoot () {
    if (AbilitiesHolder.instance.GetValue (AbilityType.laser2) > 0) {
      lazerGO.SetActive (true);
    }
  }

  /// <summary>
  /// Clearing isShooting lets FixedUpdate start a new volley the next time the state becomes
  /// Shooting.
  /// </summary>
  void InitializeGun () {
    isShooting = false;
    OnFloorCount = 0;
    ShootingCount = 0;
    turretState = TurretStates.Ready;
    // The pool is grown before loadedBalls is set, so every loaded ball has an object.
    AddMaximumSpheres ();
    loadedBalls = MaximumBalls;
    BulletCounter.Text.text = loadedBalls.ToString () + "/" + loadedBalls.ToString ();
  }

  void Start () {
    NextPosObj = nextPosObj;
    LoadTurret ();
    InitializeGun ();
  }

  public List<BulletBall> bulletBalls;
  public bool isShooting;

  public void ReturnBalls () {
    StopAllCoroutines ();
    for (int i = 0; i < bulletBalls.Count; i++) {
      bulletBalls[i].transformCached.position = transform.position;
      bulletBalls[i].ballState = BallStates.OnTheFloor;
    }
    // Setting the floor count to loadedBalls skips the wait, and the turret goes straight to
    // Moving.
    OnFloorCount = loadedBalls;
    turretState = TurretStates.Moving;
  }

  IEnumerator ShootBalls () {
    // Relies on both lists holding at least loadedBalls entries, which AddMaximumSpheres ensures
    // just before this coroutine starts.
    for (int i = 0; i < loadedBalls; i++) {
      sphereBullets[i].SetActive (true);

      if (bulletBalls[i] != null) {
        bulletBalls[i].transformCached.position = transform.position;
        bulletBalls[i].ballState = BallStates.Shooting;
        bulletBalls[i].SetDirection (direction);
        bulletBalls[i].ballThrowed = false;
        bulletBalls[i].CheckCritical ();
        bulletBalls[i].CheckGolden ();
      }
      ShootingCount++;
      SoundManager.PlaySFX (sfx, .9f, 1.1f, 0.4f, 0.3f);

      yield return new WaitForSeconds (0.1f);
    }
    turretState = TurretStates.Waiting;
  }

  public Sprite ballSprite;
  public Color ballSpriteColor;
  public Sprite ballSpriteCriticalStrike;
  public Color ballSpriteCriticalStrikeColor;
  public Vector3 direction;
  public GameObject gun;

  /// <summary>
  /// Cone edges point about 78.7° left and right of straight up, since atan(5) ≈ 78.7°.
  /// </summary>
  Vector3 minDirection = new Vector3 (-5, 1, 0).normalized;
  Vector3 maxDirection = new Vector3 (5, 1, 0).normalized;
  void FixedUpdate () {
    if (turretState == TurretStates.Aiming) {
      direction = (Mouse.MouseWorldPos () - transform.position).normalized;
      direction.z = 0;
      // The signed angle from direction to up is negative for leftward aims and positive for
      // rightward ones, so aims beyond either edge snap to that edge.
      if (Vector2.SignedAngle (direction, Vector2.up) < Vector2.SignedAngle (minDirection, Vector2.up)) {
        direction = minDirection;
      }
      if (Vector2.SignedAngle (direction, Vector2.up) > Vector2.SignedAngle (maxDirection, Vector2.up)) {
        direction = maxDirection;
      }

      // Measured from left, so straight up gives 90, the value Waiting eases back to.
      angle = Vector2.SignedAngle (direction, Vector2.left);

      gun.transform.rotation = Quaternion.LookRotation (Vector3.forward, direction);

    }
    // The isShooting guard starts the volley coroutine only once per shot.
    if (turretState == TurretStates.Shooting && !isShooting) {
      isShooting = true;
      StopAllCoroutines ();
      AddMaximumSpheres ();
      StartCoroutine (ShootBalls ());
    }
    if (turretState == TurretStates.Waiting) {
      // Inside FixedUpdate, Time.deltaTime equals the fixed timestep.
      angle = Mathf.Lerp (angle, 90, Time.deltaTime * 10);
      gun.transform.rotation = Quaternion.Lerp (gun.transform.rotation, Quaternion.LookRotation (Vector3.forward, Vector3.up), Time.deltaTime * 10);
      // At least one ball must have landed, even if loadedBalls is 0.
      if (OnFloorCount >= 1 && OnFloorCount >= loadedBalls) {
        turretState = TurretStates.Moving;
      }
    }
    if (turretState == TurretStates.Moving) {
      // Being within 0.1 units counts as arrival and ends the wave.
      if (Vector2.Distance (transform.position, NextPoint) <= 0.1f) {
        InitializeGun ();
        StopAllCoroutines ();
        EventManager.OnNextWave.Invoke ();
      } else {
        MoveToNewPoint ();
      }
    }
  }

  void MoveToNewPoint () {
    // MoveTowards works on Vector2, so the new position's z is 0.
    Vector3 newPos = Vector2.MoveTowards (transform.position, NextPoint, instance.ballSpeed * Time.deltaTime);
    transform.position = newPos;
  }

  /// <summary>
  /// The pool only grows. sphereBullets and bulletBalls grow together, so index i refers to the
  /// same ball in both lists.
  /// </summary>
  void AddMaximumSpheres () {
    if (sphereBullets.Count < MaximumBalls) {
      for (int i = sphereBullets.Count; i < MaximumBalls; i++) {
        GameObject newSphereBullet = Instantiate (sphereBulletSample, new Vector3 (transform.position.x, transform.position.y, 0), Quaternion.identity);
        newSphereBullet.SetActive (false);
        sphereBullets.Add (newSphereBullet);
        bulletBalls.Add (newSphereBullet.GetComponent<BulletBall> ());
        bulletBalls[i].transformCached = newSphereBullet.GetComponent<Transform> ();
        sphereBullets[i].name = "Sphere" + i;
      }
    }
  }
}
