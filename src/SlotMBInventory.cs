/*
 * A plain slot that only adds the switchable and stockable markers to its base.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotMBInventory : SlotMB, ISwitchableSlot, IStockable
{
    
}
