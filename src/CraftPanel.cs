/*
 * Shows the items needed for the next level of the selected ability, with one craft slot for each
 * requirement, and levels the ability up once every slot is filled. MakeSlots can first announce a
 * level-up. It then destroys the previous slots, refreshes which ability toggles are unlocked, and
 * defers building the new slots to NextFrame. NextFrame also sizes the background sprite and fills
 * the texts through MakeText. Each slot reports back through CheckIfAllSlotsIsDone, which calls
 * LevelUp on the active ability slot. The selection lives in the static activeAbilitySlot, which
 * other code can also change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CraftPanel : MonoBehaviour
{
    public static CraftPanel instance;
    public Transform textSpawnerPosition;
    public GameObject textSpawner;
    [HideInInspector]
    public static AbilitieTreeSlot activeAbilitySlot;

    SpriteRenderer sprite;

    public int ready;
    public Transform selector;
    public GameObject slotSample;
    /// <summary>
    /// Parallel lists: the slot objects and their SlotMBCraft components share the same index.
    /// MakeSlots clears both together.
    /// </summary>
    public List<GameObject> slotsGO = new List<GameObject>();
    public List<SlotMBCraft> slots = new List<SlotMBCraft>();

    public const int maxSlots = 4;

    /// <summary>
    /// The background is one unit wide per requirement plus xSize as padding, and ySize high.
    /// </summary>
    public float xSize = .5f;
    public float ySize = .5f;

    [Header("Texts:")]
    public Text header;
    public Text body;
    public Text currentLevelValue;
    public Text nextLevelValue;
    public GameObject arrow;
    public GameObject levelUpPanel;
    public AbilitieTreeSlot firstSelectedAbility;

    /// <summary>
    /// Set just before OnLevelUp is invoked, so listeners can read which ability leveled up.
    /// </summary>
    public static AbilityType leveledUpAbility;
    AbilitieTreeSlot[] abilities;

    private void Awake()
    {
        activeAbilitySlot = firstSelectedAbility;
        instance = this;
        sprite = GetComponentInChildren<SpriteRenderer>();
        // The background and the selector stay hidden until slots are built.
        sprite.enabled = false;
        selector.gameObject.SetActive(false);
    }

    void Start()
    {
        CheckLevelBlock();
    }
    public void MakeSlots(CraftD craftD, int level, bool isLevelingUp)
    {
        arrow.SetActive(true);
        if (isLevelingUp)
        {
            leveledUpAbility = craftD.abilityType;
            EventManager.OnLevelUp.Invoke();
            // Scans the crafting entries from last to first and shows the level-up panel at the
            // first one whose required player level equals the current level. Nothing is shown
            // when level is 0.
            for (int i = AbilitiesHolder.instance.craftDs.Count - 1; i >= 0; i--)
            {
                if ((AbilitiesHolder.instance.craftDs[i].playerLevelRequire == LevelCounter.Level) && level > 0)
                {
                    levelUpPanel.SetActive(true);
                    break;
                }
            }

            // The floating text and sound play only when the active ability is past level 0 and
            // the level-up panel is not showing, so the panel takes precedence.
            if (activeAbilitySlot.aData.level != 0 && !(levelUpPanel.activeInHierarchy))
            {
                TextSpawner.go = textSpawner;
                TextSpawner.Spawn(textSpawnerPosition.position);
                SoundManager.instance.PlaySoundOneShot(SoundManager.SoundTheme.CraftLevelUp, SoundManager.SoundTheme.CraftLevelUpVolume);
            }
        }
        
        // The lists are cleared at once, but the destroyed objects only vanish at the end of the
        // frame.
        if (slotsGO != null)
        {
            sprite.enabled = false;
            foreach (GameObject slotObject in slotsGO)
            {
                Destroy(slotObject);
            }
            slots.Clear();
            slotsGO.Clear();
        }
        CheckLevelBlock();

        // New slots are built in NextFrame after the end of the frame. By then the slot objects
        // destroyed above are gone.
        StartCoroutine(NextFrame(craftD, level, isLevelingUp));
    }




    IEnumerator NextFrame(CraftD craftD, int level, bool isLevelingUp)
    {
        yield return new WaitForEndOfFrame();
        // When level reaches or exceeds the number of ability levels, nothing is built. The panel
        // stays empty and the background stays hidden.
        if (level < craftD.ability.Length)
        {
            for (int i = 0; i < craftD.ability[level].rq.Length; i++)
            {
                // On a level-up, each slot's saved record is reset to count 0 and given the item
                // id this level needs. The record is keyed with the same slot id formula used
                // below.
                if (isLevelingUp)
                {
                    int id = AbilitieTreeSlot.IDFormulaForSlots(activeAbilitySlot.aData.idIndex, i);
                    SlotMB.GetLoadDataById(id).count = 0;
                    SlotMB.GetLoadDataById(id).itemId = craftD.ability[level].rq[i].dropD.id;
                }

                // Slots are centred on the panel at scale.x * (i - n/2 + 0.5). For n = 3 this
                // gives offsets of -1, 0 and +1 times scale.x.
                GameObject slotObject = Instantiate(slotSample, new Vector3((transform.position.x + transform.localScale.x * (i - craftD.ability[level].rq.Length * .5f + .5f)), transform.position.y, transform.position.z), Quaternion.identity, transform);

                slotsGO.Add(slotObject);

                SlotMBCraft craftSlot = slotObject.GetComponent<SlotMBCraft>();
                slots.Add(craftSlot);

                craftSlot.item.TurnOn();
                craftSlot.number = i;
                craftSlot.countForCraft = craftD.ability[level].rq[i].count;
                craftSlot.aSlot = activeAbilitySlot;
                craftSlot.id = AbilitieTreeSlot.IDFormulaForSlots(craftSlot.aSlot.aData.idIndex, i);
                craftSlot.CheckIfDone();
            }

            // Three requirements with xSize 0.5 give a background 3.5 units wide.
            sprite.size = new Vector2(craftD.ability[level].rq.Length + xSize, ySize);
            sprite.enabled = true;
            MakeText();
        }
    }

    public void CheckLevelBlock()
    {
        if (activeAbilitySlot != null)
        {
            // The sibling ability slots are found once under the active slot's parent and cached.
            // Later selections reuse this list.
            if (abilities == null)
            {
                abilities = activeAbilitySlot.transform.parent.GetComponentsInChildren<AbilitieTreeSlot>();
            }
            foreach (AbilitieTreeSlot abilitySlot in abilities)
            {
                // A toggle is interactable only when the saved player level reaches its required
                // level, and only unlocked slots refresh their visuals.
                if (SaveLoad.Instance.loadingData.levelData.playerLevel >= abilitySlot.craftDLevels.playerLevelRequire)
                {
                    abilitySlot.toggle.interactable = true;
                    abilitySlot.UpdateVisual();
                }
                else
                {
                    abilitySlot.toggle.interactable = false;
                }
            }
        }
    }

    public void MakeText()
    {
        if (activeAbilitySlot != null)
        {
            header.text = activeAbilitySlot.craftDLevels.header;
            body.text = activeAbilitySlot.craftDLevels.body;
            // At level 0 the current value is the first entry of Results. At higher levels
            // AbilitiesHolder supplies it.
            int startingValue = activeAbilitySlot.craftDLevels.Results[0];

            if (activeAbilitySlot.aData.level == 0)
            {

                currentLevelValue.text = startingValue.ToString() + " " + activeAbilitySlot.craftDLevels.unit;
            }
            else
            {
                currentLevelValue.text = AbilitiesHolder.instance.GetValue((activeAbilitySlot.craftDLevels.abilityType)) + " " + activeAbilitySlot.craftDLevels.unit;
            }
          
           

            // When the level equals the number of ability levels, the next value reads "Max".
            // Otherwise it is the value for level + 1.
            if (activeAbilitySlot.aData.level == activeAbilitySlot.craftDLevels.ability.Length)
            {
                nextLevelValue.text = "Max";
            }
            else
            {
                nextLevelValue.text = AbilitiesHolder.instance.GetValue((activeAbilitySlot.craftDLevels.abilityType), (activeAbilitySlot.aData.level + 1)) + " " + activeAbilitySlot.craftDLevels.unit;
            }

            header.GetComponent<ForeignTextUI>().UpdateText();
            body.GetComponent<ForeignTextUI>().UpdateText();

        }



    }

    public void CheckIfAllSlotsIsDone()
    {
        // LevelUp runs only when the loop reaches the last slot without finding an unfinished one.
        // An unfinished slot returns early, and an empty list levels nothing.
        for (int i = 0; i < slots.Count; i++)
        {
            if (!slots[i].isDone)
            {
                return;
            }
            else
            {
                if (i == slots.Count - 1)
                {
                    activeAbilitySlot.LevelUp();
                }
            }
        }
    }
}
