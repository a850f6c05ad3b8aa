/*
 * Battle settings table indexed by id, treated as one row that RebuildIndex caches in record.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBattleRecord
{
    public int id;
    public int gameTime;
    public int countWinRewardChest;

    public ConfigBattleRecord()
    {
 
    }
}
public class ConfigBattle : SGConfigDataTable<ConfigBattleRecord>
{
    public ConfigBattleRecord record;
    public ConfigBattle()
    {
    }

    public override void RebuildIndex()
    {
        RebuildIndexByField<Int32>("id");
        // Records must hold at least one row at this point.
        record = Records[0];
    }
}
