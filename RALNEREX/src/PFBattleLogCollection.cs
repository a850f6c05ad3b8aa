using System.Collections.Generic;
using System;

/// <summary>
/// Battle logs (read-only data "AttackLog" / "DefenseLog"), newest first.
/// </summary>
[Serializable]
public class PFBattleLogCollection
{
    public List<PFBattleLogInfo> logs = new List<PFBattleLogInfo>();
}
