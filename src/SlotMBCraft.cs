/*
 * A crafting-requirement slot that compares how much of one required item the player holds against
 * what the ability's current level needs, and tells the craft panel when that amount is met. Start
 * fills an empty slot with the item that level lists at index number, saves it, then runs the
 * check. Every later refresh runs the check again. All drag, drop and click handlers are
 * overridden to do nothing, so items can't be moved in or out here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotMBCraft : SlotMB
{
    public int number;
    public AbilitieTreeSlot aSlot;
    public int countForCraft;

    public bool isDone;

    public override void UpdateItemAndSlot()
    {
        base.UpdateItemAndSlot();
        CheckIfDone();
    }

    public void CheckIfDone()
    {
        isDone = false;
        if(item.count == 0)
        {
            // With none held, a brown count sits over the requirement read from the level table,
            // and the icon is faded to half alpha.
            item.textGO.text = "<color=#a52a2aff>" + item.count.ToString() + "</color>/" + aSlot.craftDLevels.ability[aSlot.aData.level].rq[number].count;
            item.imageGO.color = new Color(1,1,1,0.5f);
        }
        else if (item.count >= countForCraft)
        {
            isDone = true;
            item.imageGO.color = Color.white;
            // Shows countForCraft on both sides even when more are held, so 7 held for 5 needed
            // reads 5/5.
            item.textGO.text = "<color=#00ff00ff>" + countForCraft.ToString() + "/" + countForCraft.ToString() + "</color>";
            // Each slot that meets its amount asks the panel to recheck whether every slot is
            // done.
            CraftPanel.instance.CheckIfAllSlotsIsDone();
        }
        else
        {
            item.textGO.text = item.count.ToString() + "/" + countForCraft;
            item.imageGO.color = Color.white;
        }
    }

    public void Start()
    {
        base.Start();

        if(item.dropD == null)
        {
            int level = aSlot.aData.level;

            item.dropD = aSlot.craftDLevels.ability[level].rq[number].dropD;
            item.UpdateItemVisual();
            SaveSlot();
        }
        CheckIfDone();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
    }

    public override void OnDrag(PointerEventData eventData)
    {
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
    }

    public override void OnDrop(PointerEventData eventData)
    {
    }

    public override void OnPointerClick(PointerEventData eventData)
    {

    }
}
