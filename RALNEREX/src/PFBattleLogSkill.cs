using System;

/// <summary>
/// An ability in a battle log entry.
/// </summary>
[Serializable]
public class PFBattleLogSkill
{
    public int id;
    public int lvl;
}
