using System;

/// <summary>
/// A tier pack: tier, expiry time (t), b 1 when bought.
/// </summary>
[Serializable]
public class PFUserTierPack
{
    public int tier;
    public string t;
    public int b;
}
