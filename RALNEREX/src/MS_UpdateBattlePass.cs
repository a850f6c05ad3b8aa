/*
 * Merges a battle pass update into the local player and reports quest events to analytics. Only
 * the parts the server sent are copied: a CurSeason above zero, and DailyQuest, WeeklyQuest and
 * Reward when they are not null, so missing parts keep their old values. BattlePassUI.Updatedata
 * runs only when a quest object came with the message.
 */
using RALNEREX.UnityNetwork;

public class MS_UpdateBattlePass : SGUBaseMessageFromServer
{
    public BattlePassQuest battlePassQuest;
    public string IDQuestComplete;

    public MS_UpdateBattlePass() { }

    public override void Process()
    {
        if (battlePassQuest != null)
        {
            if (battlePassQuest.CurSeason > 0)
            {
                SGPlayersManager.PlayerMe.BattlePassQuest.CurSeason = battlePassQuest.CurSeason;
            }

            if (battlePassQuest.DailyQuest != null)
            {
                SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest = battlePassQuest.DailyQuest;
            }

            if (battlePassQuest.WeeklyQuest != null)
            {
                SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest = battlePassQuest.WeeklyQuest;
            }
            if (battlePassQuest.Reward != null)
            {
                SGPlayersManager.PlayerMe.BattlePassQuest.Reward = battlePassQuest.Reward;
            }
            if(BattlePassUI.Updatedata!=null)
            BattlePassUI.Updatedata();
        }

        if (!string.IsNullOrEmpty(IDQuestComplete))
        {
            // The text ResetQuest marks a daily reset; any other non-empty value is taken as the
            // id of a completed quest.
            if (IDQuestComplete.Equals("ResetQuest"))
            {
                string IDQuest = string.Empty;
                // This reads DailyQuest after the merge above, so a reset that also sends new
                // quests reports the new ids. For example, ids q1 and q2 give the string q1 q2
                // with a trailing space, and with no quests it is empty.
                if (SGPlayersManager.PlayerMe.BattlePassQuest != null && SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest != null && SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Count > 0)
                {
                    foreach (QuestCell quest in SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest)
                    {
                        IDQuest += quest.id + " ";
                    }
                }
                ADAnalytic.DailyQuestActivate(IDQuest);
                UnityEngine.Debug.LogWarning("ResetQuest");
            }
            else
            {
                ADAnalytic.DailyQuestComplete(IDQuestComplete);
            }
        }
    }
}
