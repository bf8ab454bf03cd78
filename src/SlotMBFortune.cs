/// <summary>
/// SlotMB whose ISwitchableSlot marker lets a drop onto it swap items.
/// </summary>
public class SlotMBFortune : SlotMB, ISwitchableSlot
{

}
