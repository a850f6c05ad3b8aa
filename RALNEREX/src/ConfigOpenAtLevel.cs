/*
 * Level-unlock settings table. RebuildIndex caches the first row in record, so the table needs at
 * least one row.
 */
using UnityEngine;

public class ConfigOpenAtLevel : SGConfigDataTable<ConfigOpenAtLevelRecord>
{
    public ConfigOpenAtLevelRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        record = Records[0];
    }

    public ConfigOpenAtLevelRecord GetConfigById(int _id)
    {
        return GetRecordByIndex("id", _id);
    }
}
