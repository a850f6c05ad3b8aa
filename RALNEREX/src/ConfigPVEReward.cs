/*
 * Defines one PVE reward row of integer amounts, and a table that indexes rows by id and returns
 * one by its integer id.
 */
using System;

[Serializable]
public class ConfigPVERewardRecord
{
    public int id;
    public int goldReward;
    public int gemReward;
    public int material1Reward;
    public int silverChestReward;
    public int goldChestReward;
    public int plantiumChestReward;
    public int crystalChestReward;
}

public class ConfigPVEReward : SGConfigDataTable<ConfigPVERewardRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
    }

    public ConfigPVERewardRecord GetConfigById(int _id)
    {
        return GetRecordByIndex<int>("id", _id);
    }
}
