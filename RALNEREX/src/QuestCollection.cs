using System.Collections.Generic;
using System;

/// <summary>
/// A set of battle pass quests.
/// </summary>
[Serializable]
public class QuestCollection
{
    public List<QuestCell> DataQuest = new List<QuestCell>();
}
