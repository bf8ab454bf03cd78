/*
 * A shield piece whose look is a sample of the platform's animation clip at a time from 0 to 1.
 * Destroying moves time toward 1 and deactivates the piece when it gets there. Repairing
 * reactivates the piece at 1 and runs time back to 0. At timeSpeed 0.1, either direction takes
 * about 10 seconds.
 */
using UnityEngine;

public class TurretProtection : MonoBehaviour
{
	public float time;
	public bool isDestroyed;
	public bool isDestroying;
	public bool isRepairing;
	public float timeSpeed = 0.1f;

	public void DestroyIt ()
	{
		isRepairing = false;
		isDestroying = true;
	}

	public void RepairIt ()
	{
		// A repair always starts from the fully destroyed frame.
		time = 1;

		isRepairing = true;
		isDestroying = false;

		gameObject.SetActive(true);

		TurretPlatform.instance.anim.clip.SampleAnimation(gameObject, time);
    }

	void Update () 
	{
		if(isDestroying)
		{
			time += timeSpeed * Time.deltaTime;

			if(time >= 1)
			{
				time = 1;
				isDestroying = false;
                gameObject.SetActive(false);
            }

			TurretPlatform.instance.anim.clip.SampleAnimation(gameObject, time);
        }

		if(isRepairing)
		{
			time -= timeSpeed * Time.deltaTime;

			if(time <= 0)
			{
				time = 0;
				isDestroyed = false;
				isRepairing = false;
			}

            TurretPlatform.instance.anim.clip.SampleAnimation(gameObject, time);
        }
	}
}
