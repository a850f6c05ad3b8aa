using System;

/// <summary>
/// One daily deal: id, reward id (rid), chest/currency id (cid), value (v), bought (b), gem/gold
/// prices per unit and flags (geu, fge, gou, fgo).
/// </summary>
[Serializable]
public class PFDailyDealDetail
{
    public int id;
    public int rid;
    public int cid;
    public int v;
    public int b;
    public int geu;
    public int fge;
    public int gou;
    public int fgo;
}
