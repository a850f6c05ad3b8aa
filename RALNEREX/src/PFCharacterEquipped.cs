using System;

/// <summary>
/// An equipped character (read-only data "CharacterEquipped").
/// </summary>
[Serializable]
public class PFCharacterEquipped
{
    public int id;
}
