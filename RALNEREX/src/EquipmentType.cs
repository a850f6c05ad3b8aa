/// <summary>
/// Weapon is 8, not 5, so the values are not a contiguous range.
/// </summary>
public enum EquipmentType
{
    Helmet = 0, //mu
    Armor = 1, //ao
    Gloves = 2, //gang tay
    Boots = 3, //giay
    Accessory = 4, //nhan
    Weapon = 8
}
