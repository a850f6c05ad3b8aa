using System.Collections.Generic;
using System;

/// <summary>
/// One side of a logged battle: player id, nickname, level, rank point, result (r), league rank
/// (lr), log type (tl, TYPELOG), clan, abilities, items, damage/heal totals, log id, character,
/// badge, opponent log id, game mode, map, rank point change, revenged, time, character level,
/// match time.
/// </summary>
[Serializable]
public class PFBattleLogInfo
{
    public string id;
    public string nn;
    public int lv;
    public int rp;
    public int r;
    public int lr;
    public int tl;
    public string cl;
    public List<PFBattleLogSkill> skl;
    public List<PFBattleLogItem> item;
    public int tpd;
    public int tad;
    public int th;
    public int lId;
    public int cId;
    public int lg;
    public int oId;
    public int gm;
    public int mId;
    public int rpc;
    public int rev;
    public string t;
    public int clv;
    public int tm;
}
