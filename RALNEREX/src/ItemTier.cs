/// <summary>
/// Item tiers whose values equal their numbers, from Tier0 = 0 to Tier6 = 6.
/// </summary>
public enum ItemTier
{
    Tier0,
    Tier1,
    Tier2,
    Tier3,
    Tier4,
    Tier5,
    Tier6,
    
}
