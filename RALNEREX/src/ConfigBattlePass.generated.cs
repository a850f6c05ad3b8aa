/*
 * Holds battle-pass quest rows and level reward rows. Each sits in an SGConfigDataTable with one
 * registered index field. Quest lookups scan Records directly. The reward table turns a star count
 * into a level by walking thresholds in row order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfigBattlePass : SGConfigDataTable< ConfigBattlePassRecord >
{
    public ConfigBattlePass() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<string>("questID");
    }

    /// <summary>
    /// Scans every row and returns the first one whose questID matches, or null when none does.
    /// </summary>
    public ConfigBattlePassRecord GetQuestByIDandQuestID(string id)
    {
        return Records.Find((r) => r.questID == id);
    }

    /// <summary>
    /// Looks for the ID only among rows of the given category, so an ID that belongs to another
    /// category gives null.
    /// </summary>
    public ConfigBattlePassRecord GetQuestByIDandQuestCategory(string questCategory, string id)
    {
        List<ConfigBattlePassRecord> list = GetListQuestByCategory(questCategory);
        return list.Find((r) => r.questID == id);
    }

    /// <summary>
    /// Builds a new list on each call, which is empty when no row has that category.
    /// </summary>
    public List<ConfigBattlePassRecord> GetListQuestByCategory(string questCategory)
    {
        List<ConfigBattlePassRecord> listReturn = new List<ConfigBattlePassRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].questCategory == questCategory)
            {
                listReturn.Add(Records[i]);
            }
        }

        return listReturn;
    }
}

[Serializable]
public class ConfigBattlePassRewardRecord
{
	public int levelBattlePass;
	public int expStarBattlePass;
	public int rewardGold;
	public int rewardCrypto;
	public int rewardSilverChest;
	public int rewardGoldChest;
	public int rewardPlantiumChest;
}

public class ConfigBattlePassReward : SGConfigDataTable< ConfigBattlePassRewardRecord >
{
    public ConfigBattlePassReward() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<int>("levelBattlePass");
    }

    public ConfigBattlePassRewardRecord GetRecordByLevel(int level)
    {
        return this.GetRecordByIndex<int>("levelBattlePass", level);
    }

    /// <summary>
    /// Expects at least one row, since the last row is read before the loop, and rows sorted by
    /// rising expStarBattlePass. With thresholds 10, 20, 30 for levels 1, 2, 3, a star of 15 stops
    /// at the second row and gives 2. A star of 5 stops at the first row and gives 1.
    /// </summary>
    public int SearchLevelByBattleStar(int star)
    {
        ConfigBattlePassRewardRecord result = Records[Records.Count - 1];
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].expStarBattlePass > star)
            {
                return i == 0 ? 1 : Records[i].levelBattlePass;
            }
        }

        // Reached when star meets or passes every threshold, so the result is the last record's
        // level.
        return result.levelBattlePass;
    }
}
