using UnityEngine;

/// <summary>
/// An item model attached to a fighter (weapon or gear), with the stats it adds to the fighter.
/// </summary>
public class BaseItem : MonoBehaviour
{
    public BaseAttribute baseStat = new BaseAttribute();
    public BonusAttribute bonusStat;
    public int rarity;
}
