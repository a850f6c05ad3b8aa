using System;

/// <summary>
/// The content of a clan invitation mail: clan id, inviter nickname and level, clan name.
/// </summary>
[Serializable]
public class PFClanInvitationMessage
{
    public string gId;
    public string nn;
    public int lv;
    public string cn;
}
