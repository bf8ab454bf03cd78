/*
 * A button that shows a Unity Ads video and passes a finished view to AdsFinished, which
 * subclasses override to grant a reward. Start wires up the click and initializes ads in test
 * mode. Every 3 seconds it enables the button only if the placement is ready. A skipped or failed
 * ad opens the matching panel instead of the reward.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UnityAdsButton : MonoBehaviour
{
    public bool skipable;

    Button m_Button;
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    string placementId = "rewardedVideo";

    void Start()
    {
        m_Button = GetComponent<Button>();

        if (m_Button)
        {
            m_Button.onClick.AddListener(ShowAd);
        }

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, true);
        }

        InvokeRepeating("CheckAdsReady", 3, 3);
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, when m_Button is still unset, so this
        // first check changes nothing.
        CheckAdsReady();
    }

    public void CheckAdsReady()
    {
        if(skipable)
        {
            // Skippable buttons switch to the video placement, and this is checked again on every
            // poll.
            placementId = "video";
        }
        if (m_Button)
        {
            m_Button.interactable = Advertisement.IsReady(placementId);
        }
    }

    void ShowAd()
    {
        ShowOptions option = new ShowOptions();
        option.resultCallback = HandleShowResult;

        Advertisement.Show(placementId, option);

    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AdsFinished();
        }
        else if (result == ShowResult.Skipped)
        {
            AdsPanels.instance.skipPanel.SetActive(true);

        }
        else if (result == ShowResult.Failed)
        {
            AdsPanels.instance.errorPanel.SetActive(true);
        }
    }

    public virtual void AdsFinished()
    {
    }
}
