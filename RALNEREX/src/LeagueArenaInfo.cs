/*
 * Per-rank summary built by ConfigLeagueMatchRecord.UpdateArenaInfo and stored in
 * ConfigLeagueMatch.ListArenaInfo under its rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LeagueArenaInfo
{
    public int rank;
    public string rankName;
    public string rangeRankPoint;
    public string equipmentTierUnlock;
    public List<int> listAbilityUnlock;
}
