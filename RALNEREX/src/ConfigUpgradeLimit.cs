/*
 * Holds upgrade caps for characters, items and item enhancement per rarity. The table keeps its
 * first row in record for direct use.
 */
using System;

[Serializable]
public class ConfigUpgradeLimitRecord
{
    public int id;
    public int levelCharacter;
    public int levelEnhanceItemRare;
    public int levelEnhanceItemEpic;
    public int levelEnhanceItemLegendary;
    public int levelEnhanceItemImmortal;
    public int levelEnhanceItemUltimate;
    public int levelStarItem;
    public int levelItem;

    /// <summary>
    /// Matches an integer rarity against ItemRarity values cast to int to find its enhance cap. Any
    /// value other than the five listed, including out-of-range numbers, gets the Rare cap.
    /// </summary>
    public int GetLevelEnhanceLimit(int rarity)
    {
        switch(rarity)
        {
            case (int)ItemRarity.Rare:
                return levelEnhanceItemRare;
            case (int)ItemRarity.Epic:
                return levelEnhanceItemEpic;
            case (int)ItemRarity.Legendary:
                return levelEnhanceItemLegendary;
            case (int)ItemRarity.Immortal:
                return levelEnhanceItemImmortal;
            case (int)ItemRarity.Ultimate:
                return levelEnhanceItemUltimate;
            default:
                return levelEnhanceItemRare;
        }
    }
}

public class ConfigUpgradeLimit : SGConfigDataTable<ConfigUpgradeLimitRecord>
{
    /// <summary>
    /// Holds the first row after each rebuild, or null with a warning when the table is empty.
    /// </summary>
    public ConfigUpgradeLimitRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");

        if(Records.Count > 0)
        {
            record = Records[0];
        }else
        {
            UnityEngine.Debug.LogWarning("Empty Record");
            record = null;
        }
    }

    public ConfigUpgradeLimitRecord GetConfigByLevel(int _id)
    {
        return GetRecordByIndex<int>("id", _id);
    }
}
