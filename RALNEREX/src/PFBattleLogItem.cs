using System;

/// <summary>
/// An item in a battle log entry.
/// </summary>
[Serializable]
public class PFBattleLogItem
{
    public int id;
}
