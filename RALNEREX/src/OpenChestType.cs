/// <summary>
/// Ways to open a chest: free, coins, gems or inventory, numbered 0 to 3.
/// </summary>
public enum OpenChestType
{
    FREE = 0,
    COIN = 1,
    GEM = 2,
    INVENTORY = 3
};
