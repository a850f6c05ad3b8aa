/*
 * Ability stats table: each record keeps one JSON string per level from 1 to 13, parsed on demand
 * into either a name-to-BaseStat dictionary or a SummonStat, and ConfigAbilityStats indexes the
 * records by id for lookup. Nothing is cached, so every call parses the chosen level's JSON again.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

[System.Serializable]
public class ConfigAbilityStatsRecord
{
	public int id;
	public string name;
	public int rarity;
	public int isTarget;
	public string level1;
	public string level2;
	public string level3;
	public string level4;
	public string level5;
	public string level6;
	public string level7;
	public string level8;
	public string level9;
	public string level10;
	public string level11;
	public string level12;
	public string level13;

	/// <summary>
	/// The level picks one of the thirteen JSON columns; a level outside 1–13 matches no case and
	/// returns the empty dictionary created at the start.
	/// </summary>
	public Dictionary<string, BaseStat> GetDicStatByLevel(int level)
	{
		Dictionary<string, BaseStat> result = new Dictionary<string, BaseStat>();
		switch (level)
		{
			case 1:
			{
				 result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level1);
				 break;
			}
			case 2:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level2);
				break;
			}
			case 3:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level3);
				break;
			}
			case 4:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level4);
				break;
			}
			case 5:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level5);
				break;
			}
			case 6:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level6);
				break;
			}
			case 7:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level7);
				break;
			}
			case 8:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level8);
				break;
			}
			case 9:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level9);
				break;
			}
			case 10:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level10);
				break;
			}
			case 11:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level11);
				break;
			}
			case 12:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level12);
				break;
			}
			case 13:
			{
				result = JsonWrapper.DeserializeObject<Dictionary<string, BaseStat>>(level13);
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Same level selection as GetDicStatByLevel but parses into a SummonStat; outside 1–13 the
	/// result is a new SummonStat whose members are all null.
	/// </summary>
	public SummonStat GetDicStatSummonByLevel(int level)
	{
		SummonStat result = new SummonStat();
		switch (level)
		{
			case 1:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level1);
				break;
			}
			case 2:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level2);
				break;
			}
			case 3:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level3);
				break;
			}
			case 4:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level4);
				break;
			}
			case 5:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level5);
				break;
			}
			case 6:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level6);
				break;
			}
			case 7:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level7);
				break;
			}
			case 8:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level8);
				break;
			}
			case 9:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level9);
				break;
			}
			case 10:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level10);
				break;
			}
			case 11:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level11);
				break;
			}
			case 12:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level12);
				break;
			}
			case 13:
			{
				result = JsonWrapper.DeserializeObject<SummonStat>(level13);
				break;
			}
		}

		return result;
	}
}

/// <summary>
/// One named numeric stat, the value type of the per-level JSON objects.
/// </summary>
public class BaseStat
{
	public string Name;
	public float Value;
}

/// <summary>
/// Shape of a summon ability's level JSON: cooldown and duration as single stats, plus two named
/// stat maps.
/// </summary>
public class SummonStat
{
	public BaseStat cooldown;
	public BaseStat duration;
	public Dictionary<string, BaseStat> summon;
	public Dictionary<string, BaseStat> summonLevel;
}

/// <summary>
/// GetConfigByid reads the index that RebuildIndex builds on the id field, so both must name the
/// same field.
/// </summary>
public class ConfigAbilityStats : SGConfigDataTable<ConfigAbilityStatsRecord>
{
	public override void RebuildIndex()
	{
		RebuildIndexByField<int>("id");
	}

	public ConfigAbilityStatsRecord GetConfigByid(int id)
	{
		return GetRecordByIndex<int>("id", id);
	}
}
