/*
 * Keeps equipment enhancement costs by enhance level. GetConfigByLevel finds a level's record
 * through the index that RebuildIndex builds. That record's GetMaterialUpgrade and GetGoldUpgrade
 * then read its JSON cost strings to give the cost for one item tier. InitStarStat and
 * InitTierStat are plain serializable data holders with no logic here.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigEquipmentEnhanceRecord
{
	public int levelEnhance;
	public string materialRequiredEnhance;
	public string goldRequiredEnhance;

	/// <summary>
	/// Returns -1 when the JSON does not parse, and 0 for a tier outside TIER1 to TIER6.
	/// </summary>
	public int GetMaterialUpgrade(int tier)
    {
		int result = 0;
		// The JSON is parsed on every call and never cached, so reading several tiers parses the
		// string several times.
		InitTierSerialize initTier = JsonUtility.FromJson<InitTierSerialize>(this.materialRequiredEnhance);
        if (initTier == null)
            return -1;
		// For example, with tier equal to (int)ItemTier.Tier3 the value comes from the Tier3 field
		// of the parsed object. Any other integer leaves result at 0.
		switch (tier)
		{
			case (int)ItemTier.Tier1:
				result = initTier.Tier1;
				break;
			case (int)ItemTier.Tier2:
				result = initTier.Tier2;
				break;
			case (int)ItemTier.Tier3:
				result = initTier.Tier3;
				break;
			case (int)ItemTier.Tier4:
				result = initTier.Tier4;
				break;
			case (int)ItemTier.Tier5:
				result = initTier.Tier5;
				break;
			case (int)ItemTier.Tier6:
				result = initTier.Tier6;
				break;
		}
		return result;
	}	

	/// <summary>
	/// Same contract as GetMaterialUpgrade, but reads goldRequiredEnhance.
	/// </summary>
	public int GetGoldUpgrade(int tier)
    {
		int result = 0;
		// Like the material string, this one is parsed fresh on each call, so a tier whose key is
		// missing from the JSON yields that field's default of 0.
		InitTierSerialize initTier = JsonUtility.FromJson<InitTierSerialize>(this.goldRequiredEnhance);
        if (initTier == null)
            return -1;
		switch (tier)
		{
			case (int)ItemTier.Tier1:
                result = initTier.Tier1;
				break;
			case (int)ItemTier.Tier2:
                result = initTier.Tier2;
				break;
			case (int)ItemTier.Tier3:
                result = initTier.Tier3;
				break;
			case (int)ItemTier.Tier4:
                result = initTier.Tier4;
				break;
			case (int)ItemTier.Tier5:
                result = initTier.Tier5;
				break;
			case (int)ItemTier.Tier6:
                result = initTier.Tier6;
				break;
		}
		return result;
	}
}
[Serializable]
public class InitStarStat
{
	public float rateBonusBaseStats;
	public float increaseWeight;
}

[Serializable]
public class InitTierStat
{
	public float rateTierBaseStats;
	public float rateTierUpgrade;
	public float rateTierUniqueStats;
	public float rateTierUpgradeUniqueStats;
}

public class ConfigEquipmentEnhance : SGConfigDataTable< ConfigEquipmentEnhanceRecord >
{
    public ConfigEquipmentEnhance() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<int>("levelEnhance");
    }

    public ConfigEquipmentEnhanceRecord GetConfigByLevel(int level)
    {
        return this.GetRecordByIndex<int>("levelEnhance", level);
    }
}
