/*
 * An input slot inside a smelter. It pauses the burn while its item is dragged out and tries to
 * restart it when the drag ends, when something is dropped on it, or when the slot refreshes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotMBSmelter : SlotMB, ISwitchableSlot, IDragHandler, IEndDragHandler, IDropHandler, IStockable
{
    private SmelterGO smelter;

    public override void Awake()
    {
        smelter = GetComponentInParent<SmelterGO>();
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void UpdateItemAndSlot()
    {
        base.UpdateItemAndSlot();

        // Calling Interrupt before Run resets the timer, so changed ore or fuel starts a fresh
        // burn timed from the new items instead of finishing the old one.
        smelter.Interrupt();
        smelter.Run();
    }

    public override void OnDrop(PointerEventData eventData)
    {
        smelter.Run();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        smelter.Interrupt();
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        smelter.Run();
    }
}
