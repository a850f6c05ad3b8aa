/*
 * Season quest table indexed by season; each row stores four weeks of quest ids as comma-separated
 * strings that GetListWeeklyQuest splits on demand.
 */
using System;
using System.Collections.Generic;
using Random = System.Random;

public class ConfigSortWeeklyQuestBPRecord
{
    public int season;
    public string nameSeason;
    public string description;
    public string week1;
    public string week2;
    public string week3;
    public string week4;

    public ConfigSortWeeklyQuestBPRecord()
    {
    }

    /// <summary>
    /// indexWeek 0, 1 and 2 pick week1 to week3; every other value, including negatives and 3 or
    /// more, falls to week4. Splitting keeps spaces and empty parts, so "12,15" gives ["12","15"],
    /// "12, 15" gives ["12"," 15"] and an empty string gives one empty entry.
    /// </summary>
    public List<string> GetListWeeklyQuest(int indexWeek)
    {
        var listStr = new List<string>();
        if (indexWeek == 0)
        {
            var result = week1.Split(',');
            foreach (var s in result)
            {
                listStr.Add(s);
            }
        }else if (indexWeek == 1)
        {
            var result = week2.Split(',');
            foreach (var s in result)
            {
                listStr.Add(s);
            }
        }
        else if (indexWeek == 2)
        {
            var result = week3.Split(',');
            foreach (var s in result)
            {
                listStr.Add(s);
            }
        }
        else
        {
            var result = week4.Split(',');
            foreach (var s in result)
            {
                listStr.Add(s);
            }
        }

        return listStr;
    }
}

public class ConfigSortWeeklyQuestBP : SGConfigDataTable<ConfigSortWeeklyQuestBPRecord>
{
    public ConfigSortWeeklyQuestBP()
    {
    }

    public override void RebuildIndex()
    {
        RebuildIndexByField<Int32>("season");
    }

    public ConfigSortWeeklyQuestBPRecord GetConfigBySeason(int _season)
    {
        return GetRecordByIndex("season", _season);
    }
}
