/// <summary>The item classes of the PlayFab catalog; their names are the ItemClass strings.</summary>
public enum ItemClass
{
    Weapon,
    Equipment,
    Ability,
    Character
}
