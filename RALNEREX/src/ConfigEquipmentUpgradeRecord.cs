/*
 * One upgrade row for a level, with cost and value columns stored as per-tier JSON strings. Every
 * getter goes through getValue, and the exp and upgrade-value getters scale that result by the
 * rarity's rarityExpFactor taken from SGConfigManager.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigEquipmentUpgradeRecord
{
    public int level;
    public string goldUpgrade;
    public string expUpgrade;
    public string valueSell;
    public string valueUpgrade;

    public int GetGold(int tier)
    {
        return getValue(tier, goldUpgrade);
    }
    /// <summary>
    /// Rounds half away from zero, so a tier value of 10 with factor 1.25 gives 12.5 → 13. The -1
    /// returned for an unknown tier is scaled too, e.g. -1 × 2 = -2.
    /// </summary>
    public int GetExpUpgrade(int tier, int rarity)
    {
        return (int)Math.Round(getValue(tier, expUpgrade) * SGConfigManager.configRarityFactorValue.GetConfigByLevel(rarity).rarityExpFactor, MidpointRounding.AwayFromZero);
    }
    public int GetValueSell(int tier)
    {
        return getValue(tier, valueSell);
    }
    public int GetValueUpgrade(int tier, int rarity)
    {
        return (int)Math.Round(getValue(tier, valueUpgrade) * SGConfigManager.configRarityFactorValue.GetConfigByLevel(rarity).rarityExpFactor, MidpointRounding.AwayFromZero);
    }
    /// <summary>
    /// Returns Tier1–Tier6 for tier 1 to 6 and -1 for any other tier. It also returns -1 when the
    /// JSON parses to null.
    /// </summary>
    private int getValue(int tier, string json)
    {
        int value = -1;
        InitTierSerialize config = JsonUtility.FromJson<InitTierSerialize>(json);
        if (config == null)
        {
            return -1;
        }
        switch (tier)
        {
            case 1:
                value = config.Tier1;
                break;
            case 2:
                value = config.Tier2;
                break;
            case 3:
                value = config.Tier3;
                break;
            case 4:
                value = config.Tier4;
                break;
            case 5:
                value = config.Tier5;
                break;
            case 6:
                value = config.Tier6;
                break;
            default:
                break;
        }
        return value;
    }
}
