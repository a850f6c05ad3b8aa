using System;

/// <summary>
/// A character's matches (c) and wins (w).
/// </summary>
[Serializable]
public class PFCharacterStatistic
{
    public int id;
    public int c;
    public int w;
}
