using System.Collections.Generic;
using System;

/// <summary>
/// The weekly quests of the season, one collection a week; CurWeekly is the current week's index.
/// </summary>
[Serializable]
public class WeeklyQuestCollection
{
    public int CurWeekly;
    public List<QuestCollection> WeeklyIndex = new List<QuestCollection>();
}
