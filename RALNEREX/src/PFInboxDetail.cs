using System;

/// <summary>
/// An inbox message: id, type (t, MailType), title (mt), content (mc), date (dt).
/// </summary>
[Serializable]
public class PFInboxDetail
{
    public int id;
    public int t;
    public string mt;
    public string mc;
    public string dt;
}
