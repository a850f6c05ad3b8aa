/*
 * A table mapping integer ids to icon name strings. RebuildIndex builds the id index that
 * GetConfigById looks up through the base table.
 */
using UnityEngine;

public class ConfigBadgeIconRecord
{
	public int id;
	public string icon;
}

public class ConfigBadgeIcon : SGConfigDataTable<ConfigBadgeIconRecord>
{
	public ConfigBadgeIcon() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigBadgeIconRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
