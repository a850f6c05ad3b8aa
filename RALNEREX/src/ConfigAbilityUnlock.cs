/*
 * Reads the ability unlock table, indexed by id, and answers which abilities a player rank has
 * reached: a running count, ids grouped by rate, or ids unlocked exactly at that rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class ConfigAbilityUnlockRecord
{
    public int id;
    public string name;
    public int unlockAt;

    public ConfigAbilityUnlockRecord()
    {
    }
}


public class ConfigAbilityUnlock : SGConfigDataTable<ConfigAbilityUnlockRecord>
{
    public ConfigAbilityUnlock()
    {
    }

    public override void RebuildIndex()
    {
        RebuildIndexByField<Int32>("id");
    }

    /// <summary>
    /// Stops at the first record above rank, so the count is right only if Records is sorted by
    /// ascending unlockAt; for unlockAt 1,1,3,5 and rank 3 it returns 3.
    /// </summary>
    public int GetCountAbilitiesByRank(int rank)
    {
        var count = 0;
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].unlockAt > rank)
                break;
            count++;
        }
        return count;
    }

    /// <summary>
    /// Uses the same sorted-order early stop, keying each id string by its rate from ADSharedUtils
    /// truncated to int.
    /// </summary>
    public Dictionary<int, List<string>> GetAbilitiesRateByRank(int rank)
    {
        var listRecords = new Dictionary<int, List<string>>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].unlockAt > rank)
                break;
            var rate = (int)ADSharedUtils.GetAbilityRateById(Records[i].id);
            if (listRecords.ContainsKey(rate))
            {
                listRecords[rate].Add(Records[i].id.ToString());
            }
            else
            {
                var newLstPls = new List<string>();
                newLstPls.Add(Records[i].id.ToString());
                listRecords[rate] = newLstPls;
            }
        }

        return listRecords;
    }
    /// <summary>
    /// Scans every record for an exact match, so record order does not matter here.
    /// </summary>
    public List<int> GetAbilitiesByRank(int rank)
    {
        var listRecords = new List<int>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].unlockAt == rank)
            { 
                listRecords.Add(Records[i].id);
            }
        }

        return listRecords;
    }

    public ConfigAbilityUnlockRecord GetConfigById(int _id)
    {
        return GetRecordByIndex("id", _id);
    }

}
