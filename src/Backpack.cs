/*
 * Backpack builds a grid of inventory slots at startup, stacks items into them, splits stacks, and
 * converts slot contents to and from save data. Awake creates xSize by ySize slot clones under
 * slotsGroup, each with a matching blocked-slot clone. It then appends any other SlotMB found in
 * the scene, so slots can hold more than the grid. AddItem first tops up matching stacks, then
 * claims empty slots, and reports the count that did not fit through outOfSpace. PreSaveSlots and
 * LoadSlots exchange a SlotData list through SaveLoad.Instance.loadingData, matching entries to
 * slots by slot id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake reads this AudioSource into sfx, so the attribute makes sure one is present.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class Backpack : MonoBehaviour
{
    #region Save and Load
    public bool givebonus= false;
    #endregion
    #region Inventory

    public GameObject slotsGroup;
    public GameObject slotSample;
    public GameObject blockedSlotsGroup;
    public GameObject blockedSlotSample;
    public List<DropD> dataBase;
    public GameObject firstSelector;
    public GameObject secondSelector;
    public Text hint;
    public Vector3 pos = new Vector3();

    /// <summary>
    /// Awake sets openPos from the object's starting local position. closePos has the same x and z,
    /// with y set to 1600.
    /// </summary>
    private Vector3 openPos;
    private Vector3 closePos;
    /// <summary>
    /// The static field is shared by every Backpack. ShowHideInventory reads it to decide whether
    /// to open or close.
    /// </summary>
    public static bool isHidden = false;
    public Button inventoryButton;
    public BlinkSinusoidUI inventoryButtonRed;
    public static bool isFixed = false;

    Vector3 backPos;

    /// <summary>
    /// Awake assigns this, so it refers to the last Backpack that woke.
    /// </summary>
    public static Backpack main;


    public List<SlotData> data;
    [HideInInspector] public AudioSource sfx;

    /// <summary>
    /// Receives the leftover count from the AddItem calls in GiveBonus, Awake and Update. Each call
    /// overwrites the previous value.
    /// </summary>
    int outOfSpace;

    public bool giveBoost = false;

    /// <summary>
    /// Adds 10 of every database entry. Only the leftover of the last entry survives in outOfSpace.
    /// </summary>
    public void GiveBonus()
    {
        for (int i = 0; i < dataBase.Count; i++)
        {
            this.AddItem(dataBase[i], 10, out outOfSpace);
        }
    }
    #endregion
    #region PublicFuncs
    /// <summary>
    /// ОО ВОТ ЭТО ДЛЯ ХВАТАНИЯ ИНВЕНТАРЯ мобилок
    /// </summary>

    public void ShowHideInventory()
    {
        if (isHidden == true)
        {
            this.Open();
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        transform.localPosition = closePos;
        isHidden = true;
    }

    public void Open()
    {
        transform.localPosition = openPos;
        isHidden = false;
        // Stops the blink that InventoryIsFull starts when items did not fit.
        inventoryButtonRed.Stop();
    }

    public void SetFix(bool value)
    {
        if (value == true)
        {
            this.Fix();
        }
        else
        {
            this.Unfix();
        }
    }
    /// <summary>
    /// Opens the panel and disables the toggle button so it stays open. Unfix reverses both steps.
    /// </summary>
    public void Fix()
    {
        isFixed = true;
        this.Open();
        this.inventoryButton.interactable = false;
    }

    public void Unfix()
    {
        isFixed = false;
        this.Close();
        this.inventoryButton.interactable = true;
    }
    #endregion
    public int xSize =7;
    public int ySize=5;
    public List<SlotMB> slots = new List<SlotMB>();
    public float zoffsetSlots = 1f;
    /// <summary>
    /// Linear search that returns the first entry with this id, or null when none matches.
    /// LoadSlots relies on the null for unknown ids.
    /// </summary>
    public DropD GetItemInDataBase(int ID)
    {
        for (int i = 0; i < dataBase.Count; i++)
        {
            if (dataBase[i].id == ID)
            {
                return dataBase[i];
            }
        }
        return null;


    }
    #region Unity

    void Start()
    {
        if (givebonus)
        {
            GiveBonus();
        }

    }

    private void Awake()
    {
        this.sfx = GetComponent<AudioSource>();


        main = this;
        this.openPos = this.transform.localPosition;
        this.closePos = this.openPos;
        this.closePos.y = 1600;
        tag = "BackPack";

        // slotId is incremented before use, so grid ids run from 1 to xSize*ySize, row by row. For
        // example, with 7 by 5 the ids are 1 to 35, and row 1, column 0 gets id 8.
        int i = 0;
        int slotId = 0;

        for (i = 0; i < ySize; i++)
        {
            for (int k = 0; k < xSize; k++)
            {
                slotId++;
                GameObject realSlot = Instantiate(slotSample, new Vector3(k, -i, zoffsetSlots), Quaternion.identity);
                GameObject blockedSlot = Instantiate(blockedSlotSample, new Vector3(k, -i, zoffsetSlots), Quaternion.identity);

                this.slots.Add(realSlot.GetComponent<SlotMB>());

                realSlot.GetComponent<SlotMB>().id = slotId;
                // Because worldPositionStays is false, the (k, -i, zoffsetSlots) given to
                // Instantiate becomes the local position under the group.
                realSlot.transform.SetParent(slotsGroup.transform, false);
                blockedSlot.transform.SetParent(blockedSlotsGroup.transform, false);
                realSlot.transform.name = "InventorySlot" + slotId.ToString();


            }
        }

        // FindObjectsOfType also returns the grid slots just made, so the Contains check keeps
        // them from being added twice. Grid slots stay first in the list.
        var sceneSlots = GameObject.FindObjectsOfType<SlotMB>();
        foreach (var item in sceneSlots)
        {
            if (!slots.Contains(item))
            {
                this.slots.Add(item);
            }
        }

        // Both selectors start on the first slot. This needs at least one slot in the list.
        SlotMB.MakeParent(firstSelector.transform, this.slots[0].gameObject.transform);
        SlotMB.MakeParent(secondSelector.transform, this.slots[0].gameObject.transform);

        // Adds 50 of each of the first three database entries, so dataBase must hold at least
        // three.
        if (giveBoost)
        {
            for (int l = 0; l < 3; l++)
            {
                this.AddItem(dataBase[l], 50, out outOfSpace);
            }

        }

    }

    /// <summary>
    /// For each slot, scans every saved entry for a matching slot id. Slots with no matching entry
    /// keep their current contents. Empty entries are saved with slot id 0, which no grid slot id
    /// equals.
    /// </summary>
    public void LoadSlots()
    {
        this.data = SaveLoad.Instance.loadingData.slotData;

        if (this.data != null)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                for (int j = 0; j < data.Count; j++)
                {
                    if (data[j] != null)
                    {
                        if (slots[i].id == data[j].slotId)
                        {
                            // An item id missing from the database leaves dropD null. The check
                            // below then skips showing it.
                            slots[i].item.dropD = this.GetItemInDataBase(data[j].itemId);
                            slots[i].item.count = data[j].count;
                            if (slots[i].item.count > 0 && slots[i].item.dropD != null)
                            {
                                slots[i].item.UpdateItemVisual();
                                slots[i].item.TurnOn();
                            }
                        }
                    }

                }
                // Runs for every slot, matched or not, and shows any slot whose count is positive.
                if (slots[i].item.count > 0)
                {
                    slots[i].item.UpdateItemVisual();
                    slots[i].item.TurnOn();
                }
            }
        }

    }
    // Additems
    public void AddItem(DropD addItem, int addCount, out int outOfSpace)
    {
        // Gold is recognised by title and goes straight to GoldCounter.Gold, never into a slot.
        if (addItem.title == "Gold")
        {

            GoldCounter.Gold += addCount;
            outOfSpace = 0;
            return;

        }

        int remainingCount = addCount;
        //search for items in backpack
        for (int i = 0; i < slots.Count; i++)
        {
            // Only active slots that implement IStockable take part. The same filter applies in
            // the second pass.
            if (this.slots[i] is IStockable && this.slots[i].gameObject.activeInHierarchy)
            {
                ItemMB item = slots[i].item;
                if (item.dropD != null)
                {
                    if (item.dropD == addItem && item.count < item.dropD.maxStack) //and not full
                    {
                        // Example with maxStack 20, a count of 15 and 12 to add: 12 exceeds the 5
                        // free, so the stack becomes 20 and 7 carry on to the next slot.
                        if (remainingCount <= item.dropD.maxStack - item.count)  // adding all,  check if enough space
                        {
                            item.count += remainingCount;
                            remainingCount = 0;

                            item.textGO.text = item.count.ToString();
                            outOfSpace = 0;
                            item.slot.UpdateItemAndSlot();
                            return;
                        }
                        else // adding part cos cannot fit all
                        {
                            remainingCount -= (item.dropD.maxStack - item.count);
                            item.count = item.dropD.maxStack;
                            item.textGO.text = item.count.ToString();
                            item.slot.UpdateItemAndSlot();
                        }
                    }
                }

            }
        }

        //add to empty slots
        for (int i = 0; i < slots.Count; i++)
        {
            // Second pass: the remaining count goes into slots with no item.
            if (this.slots[i] is IStockable && this.slots[i].gameObject.activeInHierarchy)
            {
                ItemMB item = slots[i].item;
                if (item.dropD == null)
                {


                    item.dropD = addItem;

                    if (remainingCount <= item.dropD.maxStack)  // adding all,  check if enough space
                    {
                        item.count = remainingCount;
                        remainingCount = 0;

                        item.textGO.text = item.count.ToString();
                        outOfSpace = 0;
                        ItemToItemMB(addItem, item);
                        item.slot.UpdateItemAndSlot();
                        return;
                    }
                    else
                    {
                        // Example with maxStack 20 and 50 to add: the first empty slot takes 20
                        // and the second takes 20. The third gets 10 and returns.
                        remainingCount -= item.dropD.maxStack;
                        item.count = item.dropD.maxStack;
                        item.textGO.text = item.count.ToString();
                        ItemToItemMB(addItem, item);
                        item.slot.UpdateItemAndSlot();
                    }
                }
            }

        }



        // Reached only when neither pass returned, which means some or all of the count had no
        // room. The button starts blinking and the caller gets the rest.
        this.InventoryIsFull();

        outOfSpace = remainingCount;
    }

    /// <summary>
    /// Shows the text and image and assigns the item before refreshing the sprite and count.
    /// </summary>
    private void ItemToItemMB(DropD item, ItemMB itemMB)
    {
        itemMB.textGO.gameObject.SetActive(true);
        itemMB.imageGO.gameObject.SetActive(true);
        itemMB.dropD = item;
        itemMB.UpdateItemVisual();

    }

    /// <summary>
    /// Checks only the first xSize*ySize entries, which are the grid slots. It takes one unit from
    /// the first matching stack. When a stack reaches 0, its visuals are hidden and dropD is
    /// cleared so the slot counts as empty again.
    /// </summary>
    private void RemoveItem(DropD itemToRemove)
    {
        //search for same items in backpack
        for (int i = 0; i < (xSize * ySize); i++)
        {
            ItemMB item = slots[i].item;
            if (item.dropD != null && item.dropD.id == itemToRemove.id && item.count > 0)
            {
                item.count--;
                item.textGO.text = item.count.ToString();
                if (item.count == 0)
                {
                    item.textGO.gameObject.SetActive(false);
                    item.imageGO.gameObject.SetActive(false);
                    item.dropD = null;
                }
                return;
            }
            else
                this.NotEnoughResources();
        }
    }

    /// <summary>
    /// Works only when both selectors sit on the same slot and that stack holds more than one. Half
    /// the stack, rounded down, moves into the first active empty SlotMBInventory slot.
    /// </summary>
    public void SepareteSlot()
    {
        ItemMB itemMB = (firstSelector.transform.parent).GetComponentInChildren<ItemMB>();
        if (itemMB.dropD != null)
        {
            DropD item = GetItemInDataBase(itemMB.dropD.id);
            if (firstSelector.transform.parent == secondSelector.transform.parent)
            {
                if (itemMB.count > 1)
                {
                    for (int i = 0; i < slots.Count; i++)
                    {
                        ItemMB emptyItem = slots[i].item;
                        // A slot counts as empty when its count is 0, whatever its dropD holds.
                        if (emptyItem.count == 0 && slots[i].gameObject.activeSelf)
                            if (slots[i].GetType() == typeof(SlotMBInventory))
                            {
                                // Example: a count of 7 gives 3 steps, so the source keeps 4 and
                                // the new slot gets 3.
                                int steps = itemMB.count / 2;
                                for (int j = 0; j < steps; j++)
                                {
                                    itemMB.count--;
                                }
                                itemMB.textGO.text = itemMB.count.ToString();

                                for (int j = 0; j < steps; j++)
                                {
                                    emptyItem.count++;
                                }
                                emptyItem.textGO.text = emptyItem.count.ToString();

                                this.ItemToItemMB(item, emptyItem);

                                itemMB.slot.UpdateItemAndSlot();
                                emptyItem.slot.UpdateItemAndSlot();



                                return;
                            }

                    }
                }
            }

        }
    }

    /// <summary>
    /// Called by AddItem when items did not fit. Open stops the blink.
    /// </summary>
    public void InventoryIsFull()
    {
        this.inventoryButtonRed.StartBlink();
    }

    public void NotEnoughResources()
    {
    }
    /// <summary>
    /// Writes one entry per slot, in list order, and saves empty slots as (0, 0, 0). LoadSlots
    /// reads this list back.
    /// </summary>
    public void PreSaveSlots()
    {
        List<SlotData> slotData = new List<SlotData>();
        int nullCount = 0;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].item.dropD != null)
            {
                slotData.Add(new SlotData(slots[i].id, slots[i].item.dropD.id, slots[i].item.count));
            }
            else
            {
                slotData.Add(new SlotData(0, 0, 0));
                nullCount++;
            }
        }

        SaveLoad.Instance.loadingData.slotData = slotData;
    }

    /// <summary>
    /// These keys work only while Game.instance.isTesting is true. GetKey repeats the add or remove
    /// every frame the key is held, while KeypadPlus uses GetKeyDown and fires once per press.
    /// </summary>
    private void Update()
    {

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha1))
        {
            this.AddItem(dataBase[0], 1, out this.outOfSpace);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha2))
        {
            this.AddItem(dataBase[1], 1, out this.outOfSpace);
        }
        if (Game.instance.isTesting && Input.GetKey(KeyCode.Alpha3))
        {
            this.AddItem(dataBase[2], 1, out this.outOfSpace);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.Q))
        {
            this.RemoveItem(dataBase[0]);
        }

        if (Game.instance.isTesting && Input.GetKey(KeyCode.W))
        {
            this.RemoveItem(dataBase[1]);
        }

        if (Input.GetKey(KeyCode.E))
        {
        }

        if (Game.instance.isTesting)
        {
            if (Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                this.GiveBonus();
            }
        }
    }

    #endregion


}
