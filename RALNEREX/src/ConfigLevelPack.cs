/*
 * Level pack table keyed by id, plus a scan for the packs that a player level qualifies for.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigLevelPack : SGConfigDataTable<ConfigLevelPackRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
    }

    public ConfigLevelPackRecord GetConfigById(int _id)
    {
        return GetRecordByIndex("id", _id);
    }
    /// <summary>
    /// Keeps table order and includes every pack with levelRequired ≤ _level. At level 5, packs
    /// requiring 3 and 5 are returned but one requiring 6 is not.
    /// </summary>
    public List<ConfigLevelPackRecord> GetListConfigsByLevel(int _level)
    {
        List<ConfigLevelPackRecord> records = new List<ConfigLevelPackRecord>();
        for(int i = 0; i < Records.Count; i++ )
        {
            if(_level >= Records[i].levelRequired)
            {
                records.Add(Records[i]);
            }
        }
        return records;
    }
}
