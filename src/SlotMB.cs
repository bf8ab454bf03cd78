/*
 * Drives drag and drop between inventory slots and keeps each slot's item id and count in
 * SaveLoad's slot list. A drag marks its source by moving Backpack.main's first selector under
 * that slot, and its target by moving the second selector under the hovered slot. At drag end the
 * two selectors' parents give the first and second items. OnEndDrag then fills a craft slot, swaps
 * items, sends the stack to a trash slot or tops up a matching stack, and these changes are
 * written back through UpdateItemAndSlot and SaveSlot.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// Empty marker interfaces checked by type: OnEndDrag swaps only into a slot with an
/// ISwitchableSlot component, and OnDrag never moves the second selector onto a SlotMB that is an
/// IBlockDrop.
/// </summary>
public interface ISwitchableSlot { }
public interface IStockable { }
public interface IBlockDrop { }

/// <summary>
/// Saved state of one slot, found by slotId in SaveLoad.Instance.loadingData.slotData; the
/// parameterless constructor gives all zeros.
/// </summary>
[Serializable]
public class SlotData
{
    public int count;
    public int slotId;
    public int itemId;

    public SlotData()
    {
        this.slotId = 0;
        this.itemId = 0;
        this.count = 0;
    }

    public SlotData(int slotId, int itemId, int count)
    {
        this.slotId = slotId;
        this.itemId = itemId;
        this.count = count;
    }
}

/// <summary>
/// Класс обработки слота (то что прикрепляется к объекту типа слота) изначальных ресурсов.
/// Данный класс отвечает сразу за всю механику перетаскивания
/// здесь же происходят сохранения слота и итема. тут же обработка абстрактного события.
/// </summary>
public class SlotMB : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IPointerClickHandler
{

    /// <summary>
    /// Shared by all slots and fired at every drag end, before OnEndDrag decides what the drop
    /// does.
    /// </summary>
    public static UnityEvent EndDragEvent = new UnityEvent();
    public ItemMB item;
    public int id;



    /// <summary>
    /// The item under the slot that now holds the first selector, which OnBeginDrag puts on the
    /// drag source.
    /// </summary>
    ItemMB first
    {
        get
        {
            return Backpack.main.firstSelector.transform.parent.GetComponentInChildren<ItemMB>();
        }
    }
    /// <summary>
    /// The item under the slot that holds the second selector, which OnDrag puts on the hovered
    /// slot.
    /// </summary>
    ItemMB second { get { return Backpack.main.secondSelector.transform.parent.GetComponentInChildren<ItemMB>(); } }

    #region BaseFuncs
    /// <summary>
    /// Get-or-create: an id with no entry gets a new one with item 0 and count 0 added to the save
    /// list, so the lookup finds an entry for any id; with duplicate ids Find returns the first.
    /// </summary>
    public static SlotData GetLoadDataById(int slotId)
    {
        if (!SaveLoad.Instance.loadingData.slotData.Exists(item => item.slotId == slotId))
        {
            SaveLoad.Instance.loadingData.slotData.Add(new SlotData(slotId, 0, 0));
        }
        return SaveLoad.Instance.loadingData.slotData.Find(item => item.slotId == slotId);
    }

    /// <summary>
    /// The item is turned on only when it has a count and its id is found in the backpack database,
    /// but the visual is refreshed in every case.
    /// </summary>
    public void LoadSlot()
    {
        SlotData loadedData = GetLoadDataById(id);
        item.dropD = Backpack.main.GetItemInDataBase(loadedData.itemId);
        item.count = GetLoadDataById(this.id).count;
        if (item.count > 0 && item.dropD != null)
        {
            item.TurnOn();
        }
        item.UpdateItemVisual();
    }
    public void SaveSlot()
    {

        if (SlotMB.GetLoadDataById(this.id) != null)
        {
            // An empty slot is saved with item id -1 and count 0, whereas a freshly created entry
            // has item id 0.
            if (item.dropD == null)
            {
                SlotMB.GetLoadDataById(this.id).count = 0;
                SlotMB.GetLoadDataById(this.id).itemId = -1;
            }
            else
            {
                SlotMB.GetLoadDataById(this.id).count = item.count;
                SlotMB.GetLoadDataById(this.id).itemId = item.dropD.id;
            }


        }
    }

    #endregion

    /// <summary>
    /// Needs an ItemMB among this slot's children; linking it back lets AddItems and the trash code
    /// reach the slot through item.slot.
    /// </summary>
    public virtual void Awake()
    {
        item = this.gameObject.transform.GetComponentInChildren<ItemMB>();
        item.slot = this;
    }

    /// <summary>
    /// LoadSlot runs here, after Awake has linked the item, and Backpack.main must exist by then.
    /// </summary>
    public virtual void Start()
    {
        if (!Backpack.main.slots.Contains(this))
        {
            Backpack.main.slots.Add(this);
        }

        if (this.id == 0)
        {
            print("WARNING SLOT ID =0");
        }
        this.LoadSlot();
    }

    public virtual void UpdateItemAndSlot()
    {
        // The child is looked up again because SwitchItems moves item objects between slots, so
        // the old reference may belong to another slot.
        item = this.gameObject.transform.GetComponentInChildren<ItemMB>();
        if (item != null)
        {
            item.slot = this;
        }
        SaveSlot();


    }

    public virtual void OnDrop(PointerEventData eventData)
    {


    }


    #region DragFuncs

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        // The take sound plays even for an empty slot; only a slot with items starts a real drag:
        // selector, half-transparent item, cursor copy and hint.
        SoundManager.instance.PlaySound(SoundManager.SoundTheme.slotTake, SoundManager.SoundTheme.BackPackSlotVolume);
        if (item.count > 0)
        {
            Backpack.main.firstSelector.SetActive(true);

            MakeParent(Backpack.main.firstSelector.transform, transform);
            ItemChaser.instance.gameObject.SetActive(true);
            item.imageGO.color = new Color(1f, 1f, 1f, 0.5f);
            item.textGO.color = new Color(1f, 1f, 1f, 0.5f);

            Backpack.main.hint.text = item.dropD.title;
            Backpack.main.hint.GetComponent<ForeignTextUI>().UpdateText();


        }


    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // Every hovered object carrying a SlotMB moves the second selector there, so if several
        // are hovered the last in the list wins; an empty source never moves it.
        foreach (GameObject go in eventData.hovered)
        {
            if (go.GetComponent<SlotMB>() != null && item.count > 0)
            {
                if (!(go.GetComponent<SlotMB>() is IBlockDrop))
                    MakeParent(Backpack.main.secondSelector.transform, go.transform);
            }
        }

        if (item.count > 0)
        {
            ItemChaser.instance.itemMB.textGO.text = item.count.ToString();
            ItemChaser.instance.itemMB.imageGO.sprite = item.imageGO.sprite;
            // The chaser copy takes the dragged item's count and sprite and follows the mouse in
            // world space at z 0.
            ItemChaser.instance.gameObject.transform.position = new Vector3(Mouse.MouseWorldPos().x, Mouse.MouseWorldPos().y, 0);
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        SoundManager.instance.PlaySound(SoundManager.SoundTheme.slotDrop, SoundManager.SoundTheme.BackPackSlotVolume);
        item.imageGO.color = new Color(1f, 1f, 1f, 1f);
        item.textGO.color = new Color(1f, 1f, 1f, 1f);
        ItemChaser.instance.gameObject.SetActive(false);

        // Puts the item object back at its own slot's position; only the cursor copy moved during
        // the drag.
        MakeParent(item.transform, transform);

        SlotMB.EndDragEvent.Invoke();

        if (item.count > 0)
        {
            // If both selectors share one slot, as after a drop back onto the source, the drop
            // changes nothing.
            if (Backpack.main.firstSelector.transform.parent != Backpack.main.secondSelector.transform.parent)
            {
                //Filter 1. Craft and swtich. not need count restrictions
                if (second.slot.GetComponent<SlotMBCraft>() != null)
                {
                    // A craft slot takes only the same item kind; matched or not, the second
                    // selector goes back to the source slot and no later branch runs.
                    if (first.dropD == second.dropD)
                    {
                        AddItemsForCraft(first, second);
                        second.slot.GetComponent<SlotMBCraft>().UpdateItemAndSlot();
                    }

                    ParentSelectors(true);
                    return;
                }
                else if ((first.dropD != second.dropD || second.count == second.dropD.maxStack) && (second.slot.GetComponent<ISwitchableSlot>() != null))
                {
                    SwitchItems(first, second);
                    ParentSelectors();
                    return;
                }
                //Filter 2. Trash. not need count restrictions
                else if (second.slot.GetComponent<SlotMBTrash>() != null)
                {
                    // The whole stack is copied to the trash item and the source is emptied before
                    // both slots save; the added ItemTrash then shrinks the trash item and clears
                    // it.
                    second.TurnOn();
                    second.count = first.count;
                    second.dropD = first.dropD;
                    second.UpdateItemVisual();

                    first.PutNullDropD();
                    first.slot.UpdateItemAndSlot();
                    second.slot.UpdateItemAndSlot();
                    second.gameObject.AddComponent<ItemTrash>();
                    ParentSelectors();
                    return;
                }
                else if (first.dropD == second.dropD && second.dropD != null && (second.count < second.dropD.maxStack))
                {
                    AddItems(first, second);
                    ParentSelectors();
                    print("Adding");
                }
            }
        }
    }

    /// <summary>
    /// The first selector moves to the target so the selection follows the moved items;
    /// SetAsLastSibling places the second selector last among that slot's children, so the UI draws
    /// it on top.
    /// </summary>
    public void ParentSelectors()
    {
        MakeParent(Backpack.main.firstSelector.transform, Backpack.main.secondSelector.transform.parent);
        Backpack.main.secondSelector.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Moves the second selector back to the source slot instead; the bool only selects this
    /// overload.
    /// </summary>
    public void ParentSelectors(bool reverted)
    {
        MakeParent(Backpack.main.secondSelector.transform, Backpack.main.firstSelector.transform.parent);
        Backpack.main.secondSelector.transform.SetAsLastSibling();
    }

    public void ScaleItemWhileDrag()
    {

    }

    public virtual void SwitchItems(ItemMB first, ItemMB second)
    {
        // Items change parents through the selectors' slots, not through item.slot, so both slots'
        // item fields are stale until UpdateItemAndSlot re-finds and saves them.
        MakeParent(first.transform, Backpack.main.secondSelector.transform.parent);
        MakeParent(second.transform, Backpack.main.firstSelector.transform.parent);

        Backpack.main.firstSelector.transform.parent.GetComponent<SlotMB>().UpdateItemAndSlot();
        Backpack.main.secondSelector.transform.parent.GetComponent<SlotMB>().UpdateItemAndSlot();
    }

    /// <summary>
    /// Moves one unit per step until the target reaches maxStack or the source is empty, saving
    /// both slots at every step. With target 7 of 10 and source 5, the loop runs for i 7, 8 and 9,
    /// leaving target 10 and source 2.
    /// </summary>
    public virtual void AddItems(ItemMB firstItem, ItemMB secondItem)
    {
        for (int i = secondItem.count; i < (secondItem.dropD.maxStack); i++)
        {
            if (firstItem.count > 0)
            {
                firstItem.count--;
                secondItem.count++;
                firstItem.textGO.text = firstItem.count.ToString();
                secondItem.textGO.text = secondItem.count.ToString();

                if (firstItem.count == 0)
                {
                    firstItem.dropD = null;
                    firstItem.imageGO.gameObject.SetActive(false);
                    firstItem.textGO.gameObject.SetActive(false);
                }

                firstItem.slot.UpdateItemAndSlot();
                secondItem.slot.UpdateItemAndSlot();
            }
        }
    }

    /// <summary>
    /// The same one-at-a-time transfer, but capped by the craft slot's countForCraft, with
    /// CheckIfDone after every unit and one save after the loop. With countForCraft 4, a craft slot
    /// at 1 and a source of 6, three units move and the source keeps 3.
    /// </summary>
    public virtual void AddItemsForCraft(ItemMB firstItem, ItemMB secondItem)
    {
        SlotMBCraft slotMBCraft = secondItem.slot.gameObject.GetComponent<SlotMBCraft>();

        for (int i = secondItem.count; i < (slotMBCraft.countForCraft); i++)
        {
            if (firstItem.count > 0)
            {
                firstItem.count--;
                secondItem.count++;
                firstItem.textGO.text = firstItem.count.ToString();

                slotMBCraft.item.UpdateItemVisual();
                slotMBCraft.CheckIfDone();

                if (firstItem.count == 0)
                {
                    firstItem.dropD = null;
                    firstItem.imageGO.gameObject.SetActive(false);
                    firstItem.textGO.gameObject.SetActive(false);
                }

            }
        }
        firstItem.slot.UpdateItemAndSlot();
        secondItem.slot.UpdateItemAndSlot();
    }

    #endregion

    /// <summary>
    /// SetParent keeps the world position by default, so the child is then snapped onto the
    /// parent's position.
    /// </summary>
    public static void MakeParent(Transform transformInput, Transform parentTransform)
    {
        transformInput.SetParent(parentTransform);
        transformInput.position = parentTransform.position;
    }

    /// <summary>
    /// A click on a filled slot puts both selectors on it and shows the item's title; a click on an
    /// empty slot only clears the hint and leaves the selectors where they were.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (item.count > 0)
        {
            MakeParent(Backpack.main.firstSelector.transform, transform);
            MakeParent(Backpack.main.secondSelector.transform, transform);
            Backpack.main.hint.text = item.dropD.title;
            Backpack.main.hint.GetComponent<ForeignTextUI>().UpdateText();
        }
        else
        {
            Backpack.main.hint.text = string.Empty;
        }


    }

}
