using System;

/// <summary>
/// The read-only data "AbilityEquipped": {"Abilities":[{"id":..,"idChar":..}]}.
/// </summary>
[Serializable]
public class PFAbilityEquippedCollection
{
    public PFAbilityEquipped[] Abilities = new PFAbilityEquipped[0];
}
