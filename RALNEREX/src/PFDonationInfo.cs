using System;

/// <summary>
/// The donation request a clan chat line carries: ability id (cId), cards received (cr), donation
/// id, cards requested (mr).
/// </summary>
[Serializable]
public class PFDonationInfo
{
    public int cId;
    public int cr;
    public string dId;
    public int mr;
}
