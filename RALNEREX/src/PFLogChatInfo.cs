using System;

/// <summary>
/// A global chat line: sender name, rank, sender id, message, clan id, time, clan name, badge.
/// </summary>
[Serializable]
public class PFLogChatInfo
{
    public string n;
    public int r;
    public string s;
    public string m;
    public string g;
    public string t;
    public string cn;
    public int lg;
}
