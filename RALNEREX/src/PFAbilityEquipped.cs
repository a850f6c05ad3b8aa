using System;

/// <summary>
/// An equipped ability (JsonUtility, read-only data "AbilityEquipped").
/// </summary>
[Serializable]
public class PFAbilityEquipped
{
    public int id;
    public int idChar;
}
