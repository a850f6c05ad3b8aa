using UnityEngine;

/// <summary>
/// Asset-menu entry for a root status effect; it adds no behaviour to the base class.
/// </summary>
[CreateAssetMenu(menuName = "StatusEffect/Root", order = 1)]
public class RootEffect : BaseStatusEffect
{
    
}
