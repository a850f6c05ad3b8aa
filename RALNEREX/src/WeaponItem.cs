using UnityEngine;

/// <summary>
/// The weapon model in a fighter's hand: its kind picks the attack animations, head is where
/// shots leave from and shootFx the shot effect.
/// </summary>
public class WeaponItem : BaseItem
{
    public string displayName = string.Empty;
    public WeaponType weaponType;
    public Transform head;
    public GameObject shootFx;
}
