/*
 * Daily quest ordering table indexed by day; each row names the quests for one day.
 */
using System;
using System.Collections.Generic;

public class ConfigSortDailyQuestBPRecord
{
    public int day;
    public string normalquestid1;
    public string normalquestid2;
    public string normalquestid3;
    public string hardquestid;
    public string completedquestid;

    public ConfigSortDailyQuestBPRecord()
    {
    }

    public List<string> GetListDailyQuest()
    {
        // Order is completed quest first, then the three normal quests, then the hard quest; unset
        // fields enter the list as null.
        return new List<string>() { completedquestid,normalquestid1, normalquestid2, normalquestid3, hardquestid };
    }
}

public class ConfigSortDailyQuestBP : SGConfigDataTable<ConfigSortDailyQuestBPRecord>
{
    public ConfigSortDailyQuestBP()
    {
    }

    public override void RebuildIndex()
    {
        RebuildIndexByField<Int32>("day");
    }

    public ConfigSortDailyQuestBPRecord GetConfigByDay(int _day)
    {
        return GetRecordByIndex("day", _day);
    }
}
