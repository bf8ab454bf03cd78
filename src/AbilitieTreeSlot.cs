/*
 * Drives one ability-upgrade slot. Awake caches the Text and Toggle, takes the icon from its
 * CraftD and measures the bar. Start binds the slot to the saved AbilityData entry for its ability
 * type, adding a new entry if none exists, and then draws it. UpdateVisual shows the level out of
 * the level count with a bar of matching width, or the required player level when the toggle is
 * not interactable. Click makes this slot CraftPanel's active slot, moves the shared selector
 * under it and asks the panel to rebuild its slots and text. LevelUp raises the active slot's
 * level and the global LevelCounter.
 */
using UnityEngine;
using UnityEngine.UI;


public class AbilitieTreeSlot : MonoBehaviour
{
    public AbilityData aData;
    public CraftD craftDLevels;
    Text text;
    public Image bar, icon, iconPressed;
    /// <summary>
    /// barDelta is the bar width added per ability level: a bar 300 wide with 5 levels grows by 60
    /// per level.
    /// </summary>
    float barDelta, barInitialSize;
    [HideInInspector]
    public Toggle toggle;
    /// <summary>
    /// Set by Click when the saved level was -1, and it decides which flag is passed to MakeSlots.
    /// </summary>
    private bool firstEverTime;

    /// <summary>
    /// Maps an id and an index to one number: id 0 with i 2 gives (0 + 6) * 5 + 2 = 32.
    /// </summary>
    static public int IDFormulaForSlots(int id, int i) => (id + 6) * 5 + i;

    public void Awake()
    {
        text = GetComponentInChildren<Text>();
        toggle = GetComponent<Toggle>();
        icon.sprite = craftDLevels.sprite;
        // The full width must be read here, before UpdateVisual shrinks the bar, because every
        // later width is computed from it.
        barInitialSize = bar.rectTransform.sizeDelta.x;
        barDelta = barInitialSize / craftDLevels.ability.Length;
    }

    private void Start()
    {
        // The pressed sprite is looked up in the Gui atlas by the icon's name plus "_Pressed".
        // This runs in Start so that AtlasManager's Awake has already filled Gui.
        iconPressed.sprite = AtlasManager.Gui.GetSprite(icon.sprite.name + "_Pressed");
        // idIndex is the AbilityType as an int and is the key used to match save entries.
        aData.idIndex = (int)craftDLevels.abilityType;
        // With no saved entry, a new AbilityData is added to the save list. Otherwise aData
        // becomes the saved object itself. Either way, later level changes made through aData land
        // in the save data.
        if (SaveLoad.Instance.loadingData.abilitiesData.Find((item) => item.idIndex == aData.idIndex) == null)
        {
            aData = new AbilityData(craftDLevels.abilityType);
            SaveLoad.Instance.loadingData.abilitiesData.Add(aData);
        }
        else
        aData = SaveLoad.Instance.loadingData.abilitiesData.Find((item) => item.idIndex == aData.idIndex);

        UpdateVisual();
    }

    public void UpdateVisual()
    {
        // Covers both 0 and -1, the never-opened marker set in the save, and both draw as "0/N"
        // with an empty bar.
        if (aData.level <= 0)
        {
            text.text = "0/" + craftDLevels.ability.Length.ToString();
            bar.rectTransform.sizeDelta = new Vector2(0, bar.rectTransform.sizeDelta.y);
        }

        else
        {
            text.text = aData.level.ToString() + "/" + craftDLevels.ability.Length.ToString();
            // At level 3 of 5 with a 300-wide bar, the width becomes 60 * 3 = 180.
            bar.rectTransform.sizeDelta = new Vector2(barDelta * aData.level, bar.rectTransform.sizeDelta.y);
        }

        // A locked slot shows "LVL n" in place of the level text, but the bar keeps showing the
        // level.
        if (!toggle.interactable)
        {
            text.text = "LVL " + craftDLevels.playerLevelRequire.ToString();
        }

    }


    public void LevelUp()
    {
        // The guard stops at the last level: at level 5 of 5 nothing happens.
        if (aData.level < craftDLevels.ability.Length)
        {
            CraftPanel.activeAbilitySlot.aData.level++;
            LevelCounter.Level++;
            UpdateVisual();
            // The panel is rebuilt for the new level with the flag set to true.
            CraftPanel.instance.MakeSlots(craftDLevels, aData.level, true);
        }

    }

    public void Click()
    {
        // Only switching the toggle on does anything; switching it off leaves the panel as it is.
        if (toggle.isOn)
        {
            CraftPanel.activeAbilitySlot = this;
            // Level -1 marks an ability that was never opened. It is raised to 0 and flagged so
            // that this first open calls MakeSlots with true, and every later open calls it with
            // false.
            if (CraftPanel.activeAbilitySlot.aData.level == -1)
            {
                CraftPanel.activeAbilitySlot.aData.level = 0;
                CraftPanel.activeAbilitySlot.firstEverTime = true;
            }
            else CraftPanel.activeAbilitySlot.firstEverTime = false;


            if (CraftPanel.activeAbilitySlot.firstEverTime)
            {
                CraftPanel.instance.MakeSlots(CraftPanel.activeAbilitySlot.craftDLevels, CraftPanel.activeAbilitySlot.aData.level, true);
                firstEverTime = false;
            }

            else
            {
                CraftPanel.instance.MakeSlots(CraftPanel.activeAbilitySlot.craftDLevels, CraftPanel.activeAbilitySlot.aData.level, false);
            }

            // The selector is re-parented without keeping its world position and made the first
            // sibling, so it is drawn behind the slot's other children.
            CraftPanel.instance.selector.gameObject.SetActive(true);
            CraftPanel.instance.selector.SetParent(transform, false);
            CraftPanel.instance.selector.SetAsFirstSibling();
            CraftPanel.instance.MakeText();
        }
    }
}
