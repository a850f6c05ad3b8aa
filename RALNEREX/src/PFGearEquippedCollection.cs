using System;

/// <summary>
/// The read-only data "ItemEquipped": {"Items":[{"instanceId":..,"idChar":..}]}.
/// </summary>
[Serializable]
public class PFGearEquippedCollection
{
    public PFGearEquipped[] Items = new PFGearEquipped[0];
}
