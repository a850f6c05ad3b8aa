using System;

/// <summary>
/// One daily deal: id, reward id (rid), chest/currency id (cid), value (v), bought (b), gem/gold
/// prices per unit and flags (geu, fge, gou, fgo).
/// </summary>
[Serializable]
public class PFDailyDealDetail
{
    public string id;
    public string rid;
    public string cid;
    public int v;
    public int b;
    public int geu;
    public int fge;
    public int gou;
    public int fgo;
}
