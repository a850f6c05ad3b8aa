/*
 * Holds one equipment star/tier config row. Its star, tier and materialUpgradeStar columns are
 * JSON strings, and JsonUtility parses them again on every getter call instead of caching the
 * result.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigEquipmentStarAndTierRecord
{
    public int level;
    public string materialUpgradeStar;
    public string star;
    public string tier;

    public InitStarStat GetStarStat()
    {
        return JsonUtility.FromJson<InitStarStat>(star);
    }
    public InitTierStat GetTierStat()
    {
        return JsonUtility.FromJson<InitTierStat>(tier);
    }

    /// <summary>
    /// The int parameter tier hides the tier JSON field inside this method. It parses
    /// materialUpgradeStar and picks TierN for tier 1 to 6: tier 3 returns Tier3, while tier 0 or 7
    /// falls to the default and returns -1. A null parse result also returns -1.
    /// </summary>
    public int GetMaterialUpgradeStar(int tier)
    {
        int value = -1;
        InitTierSerialize config = JsonUtility.FromJson<InitTierSerialize>(materialUpgradeStar);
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
