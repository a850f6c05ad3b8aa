/*
 * Holds experience and gold factors per rarity, indexed by the rarity field. The first row is also
 * kept in record, which is null when the table is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigRarityFactorValueRecord
{
    public int rarity;
    public float rarityExpFactor;
    public float rarityGoldFactor;
}

public class ConfigRarityFactorValue : SGConfigDataTable<ConfigRarityFactorValueRecord>
{
    public ConfigRarityFactorValueRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("rarity");
        if (Records.Count > 0)
        {
            record = Records[0];
        }
        else
        {
            UnityEngine.Debug.LogWarning("Empty Record");
            record = null;
        }
    }

    /// <summary>
    /// The argument is matched against rarity.
    /// </summary>
    public ConfigRarityFactorValueRecord GetConfigByLevel(int _id)
    {
        return GetRecordByIndex<int>("rarity", _id);
    }
}
