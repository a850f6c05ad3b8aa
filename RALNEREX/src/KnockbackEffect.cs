/*
 * Adds an asset-menu entry for a BaseStatusEffect subtype with no members of its own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "StatusEffect/KnockBack", order = 1)]
public class KnockbackEffect : BaseStatusEffect
{
    
}
