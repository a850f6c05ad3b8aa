/// <summary>
/// Weapon kinds by their int value, as ConfigWeaponRecord.weaponType and the ConfigWeaponAnim key
/// store them. The nine values 0 to 8 are the ones ADSharedUtils.BASE_WEAPON_SPEED covers.
/// </summary>
public enum WeaponType
{
    None = 0,
    Fist = 1,
    Hand = 2,
    TwoHandSword = 3,
    OneHandSword = 4,
    Axe = 5,
    Crossbow = 6,
    Staff = 7,
    Rifle = 8,
    Blade = 9,
    Bow = 10,
    Torc = 11,
    Bracelet = 12
}
