using System.Collections.Generic;
using System;

/// <summary>
/// The opponents list of a game mode: next index, wins so far, per-opponent results and revenge
/// counts, player ids, refresh time.
/// </summary>
[Serializable]
public class PFListOpponent
{
    public int idx;
    public int totalWin;
    public List<int> countRevenges;
    public List<int> results;
    public string timeRefresh;
    public List<string> pfIds;
}
