using UnityEngine;

public class BoyAnimatin : MonoBehaviour {


	Animation anim;
	Animator animator;
	AnimationState animState;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animation> ();

		print(anim ["Aim"].length);
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
