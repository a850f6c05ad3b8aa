using System;
using UnityEngine;

[System.Serializable]
public class ConfigAccountLevelRecord
{
	public int level;
	public int xpRequire;
	public int cumXP;
	public string unlock;
	public string statsBonus;
	public int gemReward;
	public string chestReward;
	
	
	/// <summary>
	/// Returns null when the unlock text is empty or cannot be parsed into a list.
	/// </summary>
	public FeatureUnlock[] GetFeatureUnlock()
	{
		if (string.IsNullOrEmpty(unlock))
			return null;
		var _struct = JsonUtility.FromJson<ListFeatureUnlock>(unlock);
		if (_struct == null)
			return null;
		return _struct.listFeatureUnlock;
	}
	
}

public class ConfigAccountLevel : SGConfigDataTable<ConfigAccountLevelRecord>
{
	public override void RebuildIndex()
	{
		RebuildIndexByField<int>("level");
	}

	/// <summary>
	/// Levels above the record count are clamped to the last level, which assumes levels run from 1
	/// without gaps.
	/// </summary>
	public ConfigAccountLevelRecord GetConfigByLevel(int level)
	{
		if (level > Records.Count)
		{
			level = Records.Count;
		}
		return GetRecordByIndex<int>("level", level);
	}

	/// <summary>
	/// Returns the level of the first record whose cumulative XP exceeds the input, so records must
	/// be sorted by cumXP; XP past the last threshold returns the last record's level.
	/// </summary>
	public int GetLevelByCumpExp(int _cumExp)
	{
		for (var i = 0; i < Records.Count; i++)
		{
			if (_cumExp < Records[i].cumXP)
			{
				return Records[i].level;
			}
		}
		if (Records.Count > 0)
			return Records[Records.Count - 1].level;
		return 1;
	}
}

[Serializable]
public class ListFeatureUnlock
{
	public FeatureUnlock[] listFeatureUnlock;
}
[Serializable]
public class FeatureUnlock
{
	public string icon;
	public string content;
}
