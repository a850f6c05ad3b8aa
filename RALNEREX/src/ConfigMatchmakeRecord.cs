/*
 * Matchmaking settings row: list refresh time, and gold or gem costs for refresh, skip, replace
 * and revenge.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigMatchmakeRecord
{
    public int id;
    public int timeRefreshList;
    public int goldRefreshList;
    public int gemRefreshList;
    public int goldSkip;
    public int goldReplace;
    public int gemRevenge;
}
