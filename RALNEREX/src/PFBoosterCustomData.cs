using System;

/// <summary>
/// A booster's value and its expiry time (text).
/// </summary>
[Serializable]
public class PFBoosterCustomData
{
    public string value;
    public string timeExpiredByHour;
}
