/*
 * A table holding a name and a float max for each integer id. The id index built in RebuildIndex
 * serves GetConfigById.
 */
using UnityEngine;

public class ConfigMaxValueAttributesRecord
{
	public int id;
	public string name;
	public float max;
}

public class ConfigMaxValueAttributes : SGConfigDataTable<ConfigMaxValueAttributesRecord>
{
	public ConfigMaxValueAttributes() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigMaxValueAttributesRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
