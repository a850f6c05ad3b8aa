/// <summary>
/// Ability rarity grades, numbered 0 (Common) to 5 (Ultimate).
/// </summary>
public enum AbilityRarity
{
    Common,
    Rare,
    Epic,
    Legendary,
    Immortal,
    Ultimate
}
