/// <summary>
/// Chest grades, SILVER = 0 upward to IMMORTAL = 6. NONE is -1, outside that range.
/// </summary>
public enum ChestType
{
    SILVER = 0,
    GOLD,
    PLATINUM,
    CRYSTAL,
    EPIC,
    LEGENDARY,
    IMMORTAL,
    NONE = -1
};
