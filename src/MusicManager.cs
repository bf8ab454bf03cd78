/*
 * Plays the music clips one after another on SoundManager's music source, looping back to the
 * first, while the "MUSIC" toggle is on. Each play schedules NextSound for the clip's length, and
 * CancelInvoke first clears pending invokes so there is never more than one schedule.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{

	public static MusicManager instance;

	public AudioClip[] musics;
	public int musicNumber;

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		MusicTurnOnOff ();
	}

	/// <summary>
	/// Waits 0.3 seconds before checking the toggle.
	/// </summary>
	public void MusicTurnOnOff()
	{
		Invoke ("Late", 0.3f);
	}

	public void Late()
	{
		if (ToggleData.GetDataByName ("MUSIC").toggle)
		{
			SoundManager.instance.Music.clip = musics [musicNumber];
			SoundManager.instance.Music.Play ();
			CancelInvoke ();
			Invoke ("NextSound", musics [musicNumber].length);
			}
		else
		{
			SoundManager.instance.Music.Stop ();
			CancelInvoke ();
		}
	}

	public void NextSound()
	{
		musicNumber += 1;
		// Wraps the index. With 3 clips, index 2 goes back to 0.
		musicNumber %= musics.Length; 
		SoundManager.instance.Music.clip = musics [musicNumber];
		SoundManager.instance.Music.Play ();
		CancelInvoke ();
		Invoke ("NextSound", musics [musicNumber].length);
	}
}
