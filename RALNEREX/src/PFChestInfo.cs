using System;

/// <summary>
/// A chest slot: chest id (empty = free slot), c 1 while counting down, t the time it opens, spd
/// speed-ups used, r the rank it was won at.
/// </summary>
[Serializable]
public class PFChestInfo
{
    public string id;
    public int c;
    public string t;
    public int spd;
    public int r;
}
