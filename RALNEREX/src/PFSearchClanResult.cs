using System;

/// <summary>
/// A clan found by a search: name, total rank point, members, join type, badge, increment id.
/// </summary>
[Serializable]
public class PFSearchClanResult
{
    public string cn;
    public int tp;
    public int cm;
    public int jt;
    public int lg;
    public int increId;
}
