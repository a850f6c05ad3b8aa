using System;

/// <summary>
/// An equipped weapon or equipment by instance id (read-only data "ItemEquipped").
/// </summary>
[Serializable]
public class PFGearEquipped
{
    public string instanceId;
    public int idChar;
}
