using System;

/// <summary>
/// The read-only data "CharacterEquipped": {"Characters":[{"id":..}]}.
/// </summary>
[Serializable]
public class PFCharacterEquippedCollection
{
    public PFCharacterEquipped[] Characters = new PFCharacterEquipped[0];
}
