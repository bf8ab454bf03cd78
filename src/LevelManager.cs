/*
 * Tracks the wave number and the restart gate for the session. Awake loads the wave from save data
 * and subscribes to the next-wave and restart events. OnNewWave advances and saves the wave,
 * unlocks an achievement at wave 20 and reports a new high score. RestartButton lets one restart
 * event through until a wave past the first is reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Serialization;

public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	public static bool isDead;
	public static int WaveLevel;
	public static LevelManager levelManager;
	public static bool NeedSave;
    public static bool adsAvailable = true;
    public static bool isFirstWave = true;

    bool canBeRestarted = true;

    void AutoSave()
    {
        print("need save");
        NeedSave = true;
    }

    public void RestartProgress()
    {
		SaveLoad.Instance.RestartProgress ();
		isDead = false;
	}

	void Awake()
	{
		instance = this;
		EventManager.OnNextWave.AddListener (OnNewWave);
		EventManager.OnRestart.AddListener (OnRestart);
		WaveLevel = SaveLoad.Instance.loadingData.levelData.waveLevel;
		// A save that wasn't mid-shooting is treated as the start of a first wave.
		isFirstWave = !SaveLoad.Instance.loadingData.levelData.isShooting;

		if (levelManager == null)
		{
			levelManager = this;
		}
		else if (levelManager != this)
		{
			// instance and the event listeners are already set by this point, before the duplicate
			// is destroyed.
			Destroy (this.gameObject);
		}
	}

	void OnRestart()
	{
        // Integer division, so a ballsCount of 7 restarts at wave 3.
        WaveLevel = AbilitiesHolder.instance.GetValue(AbilityType.ballsCount)/2;
        isDead = false;
	}

    public void OnNewWave()
    {
		WaveLevel++;

		switch (WaveLevel)
		{
		case 20:
			Game.instance.UnlockAchievement (GPGSIds.achievement_junior_miner);
			break;
		}

		isFirstWave = false;
		SaveLoad.Instance.loadingData.levelData.waveLevel = WaveLevel;
        // Wave 1 neither re-arms the restart gate nor updates the high score.
        if (WaveLevel > 1)
        {
			canBeRestarted = true;
			if (WaveLevel > SaveLoad.Instance.loadingData.levelData.highScore)
			{
				Game.instance.ReportScore (WaveLevel);
				SaveLoad.Instance.loadingData.levelData.highScore = WaveLevel;
			}
		}
	}

    void Update()
    {
		if (Game.instance.isTesting && Input.GetKeyDown(KeyCode.R))
		{
			RestartButton();
		}
    }

	public void RestartButton()
	{
        // Blocks a second restart until OnNewWave reaches wave 2 or higher and sets the flag
        // again.
        if(canBeRestarted)
        {
			canBeRestarted = false;
			EventManager.OnRestart.Invoke();
		}
	}

	void RestartLevel()
	{
		isFirstWave = true;
		EventManager.OnRestart.Invoke();
	}
}
