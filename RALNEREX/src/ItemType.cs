/// <summary>
/// Item kinds: consumable 0, equipment 1, ability 2.
/// </summary>
public enum ItemType
{
    ItemConsumable  = 0,
    Equipment       = 1,
    Ability         = 2
}
