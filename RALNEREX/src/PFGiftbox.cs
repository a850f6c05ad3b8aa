using System;

/// <summary>
/// A gift box held in the inventory.
/// </summary>
[Serializable]
public class PFGiftbox
{
    public string itemId;
    public string instanceId;
    public string title;
    public string description;
    public DateTime timeExpired;
    public int usesLeft;
}
