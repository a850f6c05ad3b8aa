/*
 * Defines character stat rows keyed by int id, with helpers that copy a row, export its stats as a
 * BaseAttribute and scale a value by level using the row's growth rate. The table adds lookups by
 * id, by innate ability and by rarity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfigCharacterRecord
{
	public int id;
	public string displayName;
	public string description;
	public string avatar;
	public string model_menu;
	public string model_lod1;
	public string model_lod2;
	public int gender;
    public int rarity;
	public float carryWeight;
	public float growthMultiplier;
	public int maxHP;
	public float atkDamage;
	public float atkSpeed;
	public float atkRange;
	public float movSpeed;
	public float critChance;
	public float pushBack;
	public float cooldownReduction;
	public int innateAbility;
	
	
	/// <summary>
	/// Copies every field except id, and adds a " (Copy)" suffix to displayName and description.
	/// </summary>
	public void CopyFrom(ConfigCharacterRecord record) {

		this.displayName = record.displayName + " (Copy)";
		this.description = record.description + " (Copy)";
		this.avatar = record.avatar;
		this.model_menu = record.model_menu;
		this.model_lod1 = record.model_lod1;
		this.model_lod2 = record.model_lod2;
		this.rarity = record.rarity;
        this.gender = record.gender;
        this.carryWeight = record.carryWeight;
		this.growthMultiplier = record.growthMultiplier;
		this.maxHP = record.maxHP;
		this.atkDamage = record.atkDamage;
		this.atkSpeed = record.atkSpeed;
		this.atkRange = record.atkRange;
		this.movSpeed = record.movSpeed;
		this.critChance = record.critChance;
		this.pushBack = record.pushBack;
		this.cooldownReduction = record.cooldownReduction;
		this.innateAbility = record.innateAbility;
	}

	public BaseAttribute GetBaseAttributes()
	{
		// carryWeight is exported as weight; gender, rarity and innateAbility are not part of the
		// result.
		return new BaseAttribute () {
			maxHP = maxHP,
			atkDamage = atkDamage,
			atkSpeed = atkSpeed,
			atkRange = atkRange,
			movSpeed = movSpeed,
			critChance = critChance,
			pushBack = pushBack,
            weight = carryWeight,
            cooldownReduction = cooldownReduction,
		};
	}

	/// <summary>
	/// Applies growthMultiplier once for each level above 1, then rounds half away from zero. Base
	/// 100, growth 0.1 and level 3 give 100 × 1.1 × 1.1 = 121. Level 1 or lower returns the rounded
	/// base.
	/// </summary>
	public int GetValuebyLevel(float baseValue, int level)
    {
        int result = 0;
        float valueReal = baseValue;
        for(int i = 1; i < level; i++)
        {
            valueReal *= (1 + growthMultiplier);
        }

        result = (int)System.Math.Round(valueReal, System.MidpointRounding.AwayFromZero);

        return result;
	}
}

public class ConfigCharacter : SGConfigDataTable< ConfigCharacterRecord >
{
	public ConfigCharacter() : base ()
	{
	}
	
	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

    public ConfigCharacterRecord GetCharacterByID(int id)
    {
        return this.GetRecordByIndex<int>("id", id);
    }

    /// <summary>
    /// Keeps scanning after a match, so the last matching row is returned. With no match it returns
    /// a new blank record, not null.
    /// </summary>
    public ConfigCharacterRecord GetCharacterByInnateAbility(int id)
    {
        ConfigCharacterRecord result = new ConfigCharacterRecord();
        for (int i = 0; i < Records.Count; i++)
        {
            if(Records[i].innateAbility == id)
            {
                result =  Records[i];
            }
        }
        return result;
    }

    /// <summary>
    /// Builds a new list on each call, which is empty when no row has that rarity.
    /// </summary>
    public List<ConfigCharacterRecord> GetCharacterByRarity(int rarity)
    {
        List<ConfigCharacterRecord> list = new List<ConfigCharacterRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].rarity == rarity)
            {
                list.Add(Records[i]);
            }
        }
        return list;
    }
}
