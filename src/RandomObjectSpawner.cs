/*
 * While enabled, this repeatedly clones a hidden template object at a random offset around the
 * template's position and parents each clone under the spawner. OnEnable hides the template and
 * starts a repeating call at time zero, then every rate seconds. OnDisable cancels it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomObjectSpawner : MonoBehaviour {

  public GameObject sample;
  public float xSpray;
  public float ySpray;
  public float rate = 1;

  /// <summary>
  /// Spawns one clone after time seconds, without parenting it to the spawner.
  /// </summary>
  IEnumerator SprayObjectSpawn (float time) {
    yield return new WaitForSeconds (time);
    // Each axis offset is drawn from [-spray, spray], so the spread is symmetric around the
    // template, and z is copied unchanged.
    GameObject newGo = Instantiate (sample, new Vector3 (sample.transform.position.x - Random.Range (-xSpray, xSpray), sample.transform.position.y - Random.Range (-ySpray, ySpray), sample.transform.position.z), Quaternion.identity);
    newGo.SetActive (true);

  }

  void SprayObjectSpawnMethod () {
    GameObject newGo = Instantiate (sample, new Vector3 (sample.transform.position.x - Random.Range (-xSpray, xSpray), sample.transform.position.y - Random.Range (-ySpray, ySpray), sample.transform.position.z), Quaternion.identity, this.transform);
    newGo.SetActive (true);
  }
  void OnEnable () {
    sample.SetActive (false);
    StopAllCoroutines ();
    InvokeRepeating ("SprayObjectSpawnMethod", 0, rate);
  }

  void OnDisable () {
    CancelInvoke ();
  }

  void Update () {

  }
}
