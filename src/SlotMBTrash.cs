/*
 * A slot that ignores drops onto it but keeps its base drag-end behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotMBTrash : SlotMB, IDragHandler, IEndDragHandler, IDropHandler 
{
    public override void OnDrop(PointerEventData eventData)
    {
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
    }
}
