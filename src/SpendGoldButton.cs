/*
 * A button whose price is the number in its child text. It disables itself and greys out while
 * saved gold is below that price, and deducts the price on click. It rechecks on each enable and
 * whenever gold changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpendGoldButton : MonoBehaviour
{
    Button goldButton;
    Text text;
    int goldCost;

    void OnEnable()
    {
        InitButton();
        CheckState();
    }

    private void Start()
    {
        InitButton();
        CheckState();
        GoldCounter.OnChange.AddListener(CheckState);
        goldButton.onClick.AddListener(SpendGold);
    }

    public void SpendGold()
    {
        if (SaveLoad.Instance.loadingData.levelData.gold >= goldCost)
        {
            GoldCounter.Gold -= goldCost;
        }
    }

    void InitButton()
    {
        goldButton = GetComponent<Button>();
        text = GetComponentInChildren<Text>();
        // Text that isn't a whole number leaves the cost at 0, so the button is always affordable.
        int.TryParse(text.text, out goldCost);
    }

    void CheckState()
    {
        if (SaveLoad.Instance.loadingData.levelData.gold >= goldCost)
        {
            text.color = Color.white;
            goldButton.interactable = true;
        }
        else
        {
            text.color = new Color(1,1,1,.5f);
            goldButton.interactable = false;
        }
    }
}
