/*
 * Spawns a copy of the shared template go at a position, then floats it upward and grows it for a
 * short time before destroying it. Spawn clones go and adds this component, whose Awake starts the
 * Move coroutine. go must be assigned before Spawn runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextSpawner : MonoBehaviour {
	public static GameObject go;
	public static float moveSpeed = 1f;
	public static float scaleSpeed = 0.1f;

	void Awake () {
		StartCoroutine(Move());
	}

	public static void Spawn (Vector3 spawnPos) {
		GameObject newGameObject = Instantiate(go);
		newGameObject.transform.position = spawnPos;
		newGameObject.AddComponent<TextSpawner>();
	}

	IEnumerator Move () {
		// i rises by 1.3 per second, so the loop lasts about 0.77 seconds.
		for (float i = 0; i <= 1; i += (Time.deltaTime * 1.3f)) {
			transform.position = new Vector3(transform.position.x, transform.position.y + (Time.deltaTime * moveSpeed), transform.position.z);
			// Each axis grows by scaleSpeed per second and is clamped to 0–1, so 0.5 reaches about
			// 0.58.
			transform.localScale = new Vector3(Mathf.Clamp01(transform.localScale.x + Time.deltaTime * scaleSpeed), Mathf.Clamp01(transform.localScale.y + Time.deltaTime * scaleSpeed), Mathf.Clamp01(transform.localScale.z + Time.deltaTime * scaleSpeed));
			yield return null;
		}
		Destroy(gameObject);
	}

}
