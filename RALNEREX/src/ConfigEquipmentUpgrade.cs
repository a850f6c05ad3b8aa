/*
 * Upgrade table keyed by level; each row's per-tier JSON columns are read through
 * ConfigEquipmentUpgradeRecord.
 */
using UnityEngine;

public class ConfigEquipmentUpgrade : SGConfigDataTable<ConfigEquipmentUpgradeRecord>
{

    public override void RebuildIndex()
    {
        RebuildIndexByField("level");
    }

    public ConfigEquipmentUpgradeRecord GetConfigByLevel(int level)
    {
        return GetRecordByIndex("level", level);
    }
}
