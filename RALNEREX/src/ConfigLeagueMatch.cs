/*
 * League table keyed by rank. Rebuilding the index also parses each row's JSON columns and
 * registers a per-rank LeagueArenaInfo in the static ListArenaInfo, which all records share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfigLeagueMatch : SGConfigDataTable<ConfigLeagueMatchRecord>
{
    [NonSerialized] public static Dictionary<int, LeagueArenaInfo> ListArenaInfo = null;
    public override void RebuildIndex()
    {
        RebuildIndexByField("rank");
        for (int i = 0; i < Records.Count; i++)
        {
            Records[i].DeserializeData();
            Records[i].UpdateArenaInfo();
        }
    }

    public ConfigLeagueMatchRecord GetConfigByRank(int _rank)
    {
        return GetRecordByIndex("rank", _rank);
    }
}
