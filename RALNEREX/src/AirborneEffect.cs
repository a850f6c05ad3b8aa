/*
 * Adds an asset-menu entry for a BaseStatusEffect subtype with no members of its own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "StatusEffect/Airborne", order = 1)]
public class AirborneEffect : BaseStatusEffect
{
    
}
