/// <summary>
/// Kinds of upgrade whose values AbilitiesHolder looks up, such as luckyMelting and maximumHp.
/// </summary>
public enum AbilityType
{
    none,
    ballsCriticalDamage,
    ballsCount,
    ballsLuckyDropChance,
    lazerCount,
    maximumHp,
    inventorySlots,
    luckyMelting,
    laser2
}
