/*
 * Reads level-up cost settings from the table's first row. From them it works out the experience
 * and gold a character needs at a given level, by repeated multiplication.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigCharacterLevelRecord
{
	public int id;
	public int baseExpRequired;
	public int baseGoldRequired;
	public float expMultiplier;
	public float goldMultiplier;
	public int levelPerCarryWeight;
}

public class ConfigCharacterLevel : SGConfigDataTable< ConfigCharacterLevelRecord >
{
	public ConfigCharacterLevelRecord record;
	
	public ConfigCharacterLevel() : base ()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");

		// The Get methods read record, so RebuildIndex has to run before them.
		if (Records.Count > 0)
			record = Records[0];
		else
		{
			Debug.LogWarning("Empty Record");
			record = null;
		}
	}

	public int GetExpRequireByLevel(int charLevel)
	{
        // Returns -1 once charLevel reaches the levelCharacter that configUpgradeLimit gives for
        // level 0.
        if(charLevel >= SGConfigManager.configUpgradeLimit.GetConfigByLevel(0).levelCharacter)
        {
            return -1;
        }

		// Rounds each step to an integer, then rounds the total to a multiple of 10. Base 100,
		// multiplier 1.5 and level 3 give 100, 150, 225; then 22.5 rounds to even, giving 220.
		int expRequire = record.baseExpRequired;
		for (int i = 1; i < charLevel; i++)
		{
			expRequire = (int)System.Math.Round(expRequire * record.expMultiplier, 0);
		}

		expRequire = (int)System.Math.Round(expRequire / 10.0f);
		expRequire *= 10;
		
		return expRequire;
	}

	public int GetGoldRequireByLevel(int charLevel)
	{
		int goldRequire = record.baseGoldRequired;

		for (int i = 1; i < charLevel; i++) {
			// Each step is rounded to a multiple of 5, so base 100 with multiplier 1.25 gives 125
			// and then 155.
			goldRequire = (int)Mround(goldRequire * record.goldMultiplier, 5);
		}

		return goldRequire;
	}

	private float Mround(float value, float multiple)
	{
		return (float)(System.Math.Round(value / multiple, 0) * multiple);
	}
}
