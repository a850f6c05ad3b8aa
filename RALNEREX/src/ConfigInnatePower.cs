/*
 * A table of float values per integer id: receivedDamageGain, damageDealGain and maxFury.
 * RebuildIndex registers the id index that GetConfigById queries through the base table.
 */
using UnityEngine;

public class ConfigInnatePowerRecord
{
	public int id;
	public float receivedDamageGain;
	public float damageDealGain;
	public float maxFury;
}

public class ConfigInnatePower : SGConfigDataTable<ConfigInnatePowerRecord>
{
	public ConfigInnatePower() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigInnatePowerRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
