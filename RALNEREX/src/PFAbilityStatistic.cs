using System;

/// <summary>
/// An ability's matches (c).
/// </summary>
[Serializable]
public class PFAbilityStatistic
{
    public int id;
    public int c;
}
