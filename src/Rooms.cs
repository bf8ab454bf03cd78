/*
 * Component whose Start and Update are empty, so it adds no behaviour beyond its presence on a
 * GameObject.
 */
using UnityEngine;

public class Rooms: MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
