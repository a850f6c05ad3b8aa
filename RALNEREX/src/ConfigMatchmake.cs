/*
 * Matchmaking settings table. RebuildIndex caches the first row in record, so the table needs at
 * least one row.
 */
using UnityEngine;

public class ConfigMatchmake : SGConfigDataTable<ConfigMatchmakeRecord>
{
    public ConfigMatchmakeRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        record = Records[0];
    }

    public ConfigMatchmakeRecord GetConfigById(int _id)
    {
        return GetRecordByIndex("id", _id);
    }
}
