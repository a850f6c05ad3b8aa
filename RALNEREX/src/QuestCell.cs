using System;

/// <summary>
/// A battle pass quest: id, target (t), count (c), parameter (q), claimed (cl), finished (f).
/// </summary>
[Serializable]
public class QuestCell
{
    public string id;
    public int t;
    public int c;
    public string q;
    public int cl;
    public int f;
}
