/*
 * Holds clan limits and costs as a single settings row, which is exposed through record after
 * indexing.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigClanRecord
{
	public int id;
	public int levelRequired;
	public int goldRequired;
	public int minClanName;
	public int maxClanName;
	public int maxDescription;
	public int maxRankPoint;
	public int maxMember;
	public int maxApplication;
	public int maxSendMail;
	public int timeMailCooldownByHour;
}

public class ConfigClan : SGConfigDataTable< ConfigClanRecord >
{
	public ConfigClanRecord record;

	public ConfigClan() : base ()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
        // Takes the first row, so an empty table makes Records[0] throw.
        record = Records[0];
	}

	public ConfigClanRecord GetConfigById(int _id)
    {
		return this.GetRecordByIndex<int>("id", _id);
	}
}
