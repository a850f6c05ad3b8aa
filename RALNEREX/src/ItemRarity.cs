/// <summary>
/// Item rarity grades, Common = 0 to Ultimate = 5, with the same names and values as AbilityRarity.
/// </summary>
public enum ItemRarity
{
    Common,
    Rare,
    Epic,
    Legendary,
    Immortal,
    Ultimate
}
