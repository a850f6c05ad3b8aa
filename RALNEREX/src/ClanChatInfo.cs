using System;

/// <summary>
/// A clan chat line: message, sender name, sender id, time, member type, system message type (smt),
/// donation info.
/// </summary>
[Serializable]
public class ClanChatInfo
{
    public string m;
    public string n;
    public string s;
    public string t;
    public int mt;
    public int smt;
    public PFDonationInfo dInfo;
}
