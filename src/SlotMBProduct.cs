/*
 * The smelter's output slot. Clicking it moves its stack into the backpack, and each refresh calls
 * the parent smelter's Run so smelting can go on once there is room. It also runs the smelter one
 * second after Start and one second after each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotMBProduct : SlotMB, IBlockDrop
{
    private SmelterGO smelter;

    public int itemsLeft;

    public override void Awake()
    {
        smelter = GetComponentInParent<SmelterGO>();
        base.Awake();
    }

    public IEnumerator LateStart()
    {
        yield return new WaitForSeconds(1);

        smelter.Run();
    }

    public override void Start()
    {
        base.Start();

        StartCoroutine(LateStart());
    }
    
    void OnEnable()
    {
        StartCoroutine(LateStart());
    }


    public override void UpdateItemAndSlot()
    {
        base.UpdateItemAndSlot();

        smelter.Run();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if(item.count > 0)
        {
            // AddItem reports through itemsLeft the amount that did not fit; 10 held with room for
            // 7 leaves 3 in the slot.
            Backpack.main.AddItem(item.dropD, item.count, out itemsLeft);

            if(itemsLeft == 0)
            {
                // When everything moved, the slot is emptied and hidden; after a partial move it
                // keeps its item type.
                item.PutNullDropD();
                item.TurnOff();
            }

            item.count = itemsLeft;
            item.UpdateItemVisual();

            // Freeing space can let a stalled smelt start again, because Run refuses while the
            // product stack is full.
            smelter.Run();

            SaveSlot();
        }

    }


    public override void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public override void OnDrag(PointerEventData eventData)
    {
        
    }
}
