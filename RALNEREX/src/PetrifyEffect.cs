using UnityEngine;

/// <summary>
/// Asset-menu entry for a petrify status effect; it adds no behaviour to the base class.
/// </summary>
[CreateAssetMenu(menuName = "StatusEffect/Petrify", order = 1)]
public class PetrifyEffect : BaseStatusEffect
{
    
}
