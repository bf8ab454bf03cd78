/*
 * Shows the localised high-score label with the saved high score, and skips the update while no
 * level data is loaded.
 */
using UnityEngine;

public class HighScoreText : ScoreText 
{
    public override void UpdateText()
    {
        if (SaveLoad.Instance.loadingData.levelData != null)
        {
            text.text = Language.instance.GetString("HighScore:") +  SaveLoad.Instance.loadingData.levelData.highScore;
        }
    }
}
