/*
 * A config table of records keyed by integer id, each carrying six stat strings. RebuildIndex
 * registers the id index through the SGConfigDataTable base, and GetConfigById queries that index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigAbilityStatBattleRecord
{
	public int id;
	public string Stat1;
	public string Stat2;
	public string Stat3;
	public string Stat4;
	public string Stat5;
	public string Stat6;

	public List<string> GetListStats()
	{
		// The order is fixed from Stat1 to Stat6, and empty or null columns stay in the list.
		List<string> result = new List<string>
		{
			Stat1,
			Stat2,
			Stat3,
			Stat4,
			Stat5,
			Stat6,
		};
		return result;
	}
}

public class ConfigAbilityStatBattle : SGConfigDataTable<ConfigAbilityStatBattleRecord>
{
	public ConfigAbilityStatBattle() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigAbilityStatBattleRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
