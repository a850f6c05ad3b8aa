/*
 * Adds an asset-menu entry for a BaseStatusEffect subtype with no members of its own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "StatusEffect/Flee", order = 1)]
public class FleeEffect : BaseStatusEffect
{
    
}
