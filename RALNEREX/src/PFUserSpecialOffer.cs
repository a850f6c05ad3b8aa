using System;

/// <summary>
/// A special offer the player holds: catalog item id and expiry time (t).
/// </summary>
[Serializable]
public class PFUserSpecialOffer
{
    public string id;
    public string t;
}
