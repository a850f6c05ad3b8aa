/// <summary>
/// Upgrade kinds: level, star or enhance.
/// </summary>
public enum TypeUpgrade
{
    Level,
    Star,
    Enhance
}
