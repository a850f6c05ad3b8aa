using System;

/// <summary>
/// The player's own clan membership: clan id, clan name, member type (ClanMemberType).
/// </summary>
[Serializable]
public class PFClanMemberInfo
{
    public string clanId;
    public string cn;
    public int mt;
}
