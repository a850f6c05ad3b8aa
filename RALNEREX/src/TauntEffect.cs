/*
 * Adds an asset-menu entry for a BaseStatusEffect subtype with no members of its own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "StatusEffect/Taunt", order = 1)]
public class TauntEffect : BaseStatusEffect
{
    
}
