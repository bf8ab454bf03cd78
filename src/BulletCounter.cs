/*
 * Exposes this object's Text component through a static field, so other code can write to it
 * without a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletCounter : MonoBehaviour {

	public static Text Text;
	void Awake () {
		Text = GetComponent<Text>();
	}
	
}
