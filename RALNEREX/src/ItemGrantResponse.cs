using System.Collections.Generic;
using System;

/// <summary>
/// An item the server granted, as PlayerInventory.AddItem takes it.
/// </summary>
[Serializable]
public class ItemGrantResponse
{
    public string id;
    public string instanceId;
    public string itemClass;
    public Dictionary<string, string> customData;
}
