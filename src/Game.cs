/*
 * Connects the game to the online games service, opens its leaderboard and achievement screens,
 * reports progress and scores, and can quit or restart the game. Start activates the platform and
 * signs in quietly. The connect button signs in again and swaps the panel and button to match the
 * result. Every other service call goes through the active Social platform, so it depends on that
 * activation.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class Game : MonoBehaviour
{
    public Text leader;
    public static Game instance;
    public bool isTesting;

    public GameObject googlePlayPanel, googlePlayButton;

    private void Awake()
    {
        //Singleton
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        // Activate must run before Authenticate, so that Social calls go to the Play Games
        // platform.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success =>
        {
            Debug.Log(success);
        });

        SaveLoad.gameStarted = true;
    }

    public void OnConnectClick()
    {
        Social.localUser.Authenticate(suc =>
        {
            OnConnectionResponse(suc);
        });
    }

    public void OnConnectionResponse(bool aut)
    {
        // If sign-in succeeds, the panel is shown and the connect button hidden, and failure does
        // the reverse.
        googlePlayPanel.SetActive(aut);
        googlePlayButton.SetActive(!aut);
    }

    public void OnLeaderboardClick()
    {
        if (Social.localUser.authenticated)
        {
            leader.text = "true";
            Social.ShowLeaderboardUI();
        }
        else
        {
            leader.text = "false";
        }
    }

    public void OnAchievementClick()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
    public void UnlockAchievement(string achiementID)
    {
        // A value of 100 marks the achievement as fully complete.
        Social.ReportProgress(achiementID, 100, success => //if you want to add how much something needs to be completed then change the value from 100
        {
            Debug.Log("Achievement Unlocked" + success.ToString());
        });
    }
    public void ReportScore(int score)//we might not need this 
    {
        Social.ReportScore(score, GPGSIds.leaderboard_hard_working_miner, success =>
        {
            Debug.Log("Rported highscore" + success.ToString());
        });
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Quit()
    {
        Application.Quit();
    }
    private void Clean()
    {
        GC.Collect();
    }
    void OnApplicationPause(bool pause)
    {
    }
    public void RestartLevel()
    {
        // Reloads the current scene by its build index, which resets the state held in that scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
