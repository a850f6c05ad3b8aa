using System;

/// <summary>
/// A clan: name, description, required rank point, join type, badge, cw, location, increment id,
/// time the mail count resets.
/// </summary>
[Serializable]
public class PFGroupObjectInfo
{
    public string cn;
    public string desc;
    public int rp;
    public int jt;
    public int lg;
    public int cw;
    public string lc;
    public int incrId;
    public string dtRefreshCountMail;
}
