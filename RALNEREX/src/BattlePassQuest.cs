using System.Collections.Generic;
using System;

/// <summary>
/// The battle pass (read-only data "BattlePassQuest"): season, daily and weekly quests,
/// Reward[level] 1 once claimed.
/// </summary>
[Serializable]
public class BattlePassQuest
{
    public int CurSeason;
    public QuestCollection DailyQuest;
    public WeeklyQuestCollection WeeklyQuest;
    public List<int> Reward;
}
