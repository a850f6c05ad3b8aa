using System;

/// <summary>
/// A clan member or applicant: entity id, nickname, level, member type, rank point, rank,
/// donations.
/// </summary>
[Serializable]
public class PFMemberInfoDetail
{
    public string eId;
    public string nn;
    public int lv;
    public int mt;
    public int rp;
    public int r;
    public int dn;
}
