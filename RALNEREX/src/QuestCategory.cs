/// <summary>
/// Quest groupings: daily, linear and weekly, numbered 0 to 2.
/// </summary>
[System.Serializable]
public enum QuestCategory
{
    DailyQuest,
    LinearQuest,
    WeeklyQuest
}
