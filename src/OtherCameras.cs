/*
 * Matches this camera's z and orthographic size to the main camera each time it is enabled, in
 * edit mode as well. Start then turns the component off, so it syncs once per enable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OtherCameras : MonoBehaviour
{
	void OnEnable()
	{
		Vector3 pos = transform.position;
		pos.z = Camera.main.transform.position.z;
		transform.position = pos;
		GetComponent<Camera> ().orthographicSize = Camera.main.orthographicSize;
	}

	void Start()
	{
		enabled = false;
	}
}
