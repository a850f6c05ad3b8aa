/*
 * Defines equipment rows with base stats, weapon stats and optional bonus stats. The table filters
 * rows and rolls bonus attributes for a piece of equipment. Rolling reads the row's non-zero bonus
 * fields by reflection. It then asks SGConfigManager.configBonusAttribute to pick among them,
 * using the row's dropweightBonusAttribute as the total weight. Each picked field name is mapped
 * to the requested rarity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfigEquipmentRecord
{
	public int id;
	public string displayName;
	public string description;
	public string icon;
	public string model;
	public int type;
	public int price;
	public int rarity;
	public int tier;
	public int maxHP;
	public float atkDamage;
	public float atkSpeed;
	public float atkRange;
	public float movSpeed;
	public float critChance;
	public float resistPushBack;
	public float weight;
	public float dropweightBonusAttribute;
	public float carryWeight;
	//weapons stats
	public float incrAtkSpd;
	public float incrSpellDmg;
	//bonus stats
	public float bonusIncrAtkSpd;
	public float bonusMovSpeed;
	public float bonusCritChance;
	public float bonusCritDamage;
	public float bonusLifeSteal;
	public float bonusEvasion;
    public float bonusCooldownReduction;
    public float bonusSpellAmplification;
    public float bonusSpellVamp;  
    public float bonusMaxHpPercent;
	public float bonusAtkDamageReduction;
    public float bonusSpellDamageResist;
	public float bonusThorn;
    public float bonusReduceCCTime;
    public float bonusPushBack;
    public float bonusResistPushBack;
    public float bonusExp;
    public float bonusGold;
    public float bonusInrCarryWeight;
    /// <summary>
    /// Lazily filled cache of the non-zero bonus fields, built on the first GetBonusAttributesValue
    /// call.
    /// </summary>
    private Dictionary<string, float> bonusAttributesValue;

	/// <summary>
	/// Copies every public stat except id, and adds a suffix to the name and description. The bonus
	/// cache is left as it is, so a target whose cache was already built keeps the values it held
	/// then.
	/// </summary>
	public void CopyFrom(ConfigEquipmentRecord record) {

		this.displayName = record.displayName + " (Copy)";
		this.description = record.description + " (Copy)";
		this.icon = record.icon;
		this.model = record.model;
		this.type = record.type;
		this.price = record.price;
		this.rarity = record.rarity;
		this.tier = record.tier;
		this.maxHP = record.maxHP;
		this.atkDamage = record.atkDamage;
		this.atkSpeed = record.atkSpeed;
		this.atkRange = record.atkRange;
		this.movSpeed = record.movSpeed;
		this.weight = record.weight;
		this.carryWeight = record.carryWeight;
		this.critChance = record.critChance;
		this.resistPushBack = record.resistPushBack;
		this.incrAtkSpd = record.incrAtkSpd;
		this.incrSpellDmg = record.incrSpellDmg;

        //bonus attributes
        this.bonusIncrAtkSpd = record.bonusIncrAtkSpd;
        this.bonusMovSpeed = record.bonusMovSpeed;
        this.bonusCritChance = record.bonusCritChance;
        this.bonusCritDamage = record.bonusCritDamage;
        this.bonusLifeSteal = record.bonusLifeSteal;
        this.bonusEvasion = record.bonusEvasion;
        this.bonusCooldownReduction = record.bonusCooldownReduction;
        this.bonusSpellAmplification = record.bonusSpellAmplification;
        this.bonusMaxHpPercent = record.bonusMaxHpPercent;
        this.bonusAtkDamageReduction = record.bonusAtkDamageReduction;
        this.bonusSpellDamageResist = record.bonusSpellDamageResist;
        this.bonusThorn = record.bonusThorn;
        this.bonusReduceCCTime = record.bonusReduceCCTime;
        this.bonusPushBack = record.bonusPushBack;
        this.bonusResistPushBack = record.bonusResistPushBack;
        this.bonusSpellVamp = record.bonusSpellVamp;
        this.bonusExp = record.bonusExp;
        this.bonusGold = record.bonusGold;
        this.bonusInrCarryWeight = record.bonusInrCarryWeight;

        this.dropweightBonusAttribute = record.dropweightBonusAttribute;
	}

    /// <summary>
    /// Exports base and weapon stats plus the bonus-attribute drop weight; bonus stats go through
    /// GetBonusAttributes instead.
    /// </summary>
    public BaseAttribute GetBaseAttributes()
    {
        return new BaseAttribute()
        {
            maxHP = maxHP,
            atkDamage = atkDamage,
            atkSpeed = atkSpeed,
            atkRange = atkRange,
            movSpeed = movSpeed,
            weight = weight,
            carryWeight = carryWeight,
            critChance = critChance,
            //Weapons stats
            incrAtkSpd = incrAtkSpd,
            incrSpellDmg = incrSpellDmg,
            dropWeightBonusAttribute = dropweightBonusAttribute
        };
    }

    public BonusAttribute GetBonusAttributes()
    {
        return new BonusAttribute()
        {
            bonusMovSpeed = bonusMovSpeed,
            bonusIncrAtkSpd = bonusIncrAtkSpd,
            bonusCritChance = bonusCritChance,
            bonusCritDamage = bonusCritDamage,
            bonusLifeSteal = bonusLifeSteal,
            bonusEvasion = bonusEvasion,
            bonusCooldownReduction = bonusCooldownReduction,
            bonusSpellAmplification = bonusSpellAmplification,
            bonusMaxHpPercent = bonusMaxHpPercent,
            bonusAtkDamageReduction = bonusAtkDamageReduction,
            bonusSpellDamageResist = bonusSpellDamageResist,
            bonusThorn = bonusThorn,
            bonusPushBack = bonusPushBack,
            bonusIncrCarryWeight = bonusInrCarryWeight
        };
    }

    /// <summary>
    /// Built once and then reused, so later changes to the fields are not seen. The keys are field
    /// names.
    /// </summary>
    public Dictionary<string, float> GetBonusAttributesValue()
    {
        if (bonusAttributesValue == null)
        {
            bonusAttributesValue = new Dictionary<string, float>();
            Type myRecord = this.GetType();
            System.Reflection.FieldInfo[] fieldRecords = myRecord.GetFields();
            foreach (var item in fieldRecords)
            {
                // Type.GetFields with no flags lists only public fields, so the private cache,
                // whose name also contains "bonus", never reaches the float cast. The name test is
                // case-sensitive, so dropweightBonusAttribute, which only has "Bonus", is left
                // out. Zero-valued bonuses are skipped, so a row with none gives an empty
                // dictionary.
                if (!item.IsPrivate && 
                    !item.IsNotSerialized &&
                    item.Name.Contains("bonus") && 
                    (float)item.GetValue(this) != 0)
                {
                    bonusAttributesValue.Add(item.Name, (float)item.GetValue(this));
                }
            }     
        }
        return bonusAttributesValue;
    }
}

public class ConfigEquipment : SGConfigDataTable< ConfigEquipmentRecord >
{
	public ConfigEquipment() : base ()
	{
	}
	
	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

    public ConfigEquipmentRecord GetEquipmentByID(int id)
    {
        return this.GetRecordByIndex<int>("id", id);
    }
    /// <summary>
    /// Compares the stored int type with the enum's numeric value, and returns a new list on each
    /// call.
    /// </summary>
    public List<ConfigEquipmentRecord> GetListEquipmentByType(EquipmentType equipmentType)
    {
        List<ConfigEquipmentRecord> list = new List<ConfigEquipmentRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].type == (int)equipmentType)
            {
                list.Add(Records[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the rows of exactly this tier in table order, in a new list.
    /// </summary>
    public List<ConfigEquipmentRecord> GetListEquipmentByTier(int tier)
    {
        List<ConfigEquipmentRecord> list = new List<ConfigEquipmentRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].tier == tier)
            {
                list.Add(Records[i]);
            }
        }
        return list;
    }

    //numBonus equals count of bonus attribute
    public Dictionary<string, int> GetRandomBonusAttribute(int id, int rarity = 1, int numBonus = 1)
    {
        // Stays null when the id has no row, so callers get null rather than an empty dictionary.
        Dictionary<string, int> result = null;
        ConfigEquipmentRecord configEquip = this.GetRecordByIndex<int>("id", id);
        if(configEquip != null)
        {
            result = new Dictionary<string, int>();
            float totalDropWeight = configEquip.dropweightBonusAttribute;
            Dictionary<string, float> listBonusAttribute = configEquip.GetBonusAttributesValue();
            // numBonus is capped at the number of non-zero bonus fields. With none it becomes 0,
            // and an empty dictionary is returned.
            if (numBonus > listBonusAttribute.Count)
            {
                numBonus = listBonusAttribute.Count;
            }
            int count = 0;
            List<string> listKeyBonusAttribute = new List<string>();
            foreach (var item in listBonusAttribute)
            {
                listKeyBonusAttribute.Add(item.Key);
            }
            // Each round draws from the remaining keys, using the row's dropweightBonusAttribute
            // as the total, and removes the winner, so no bonus is picked twice. A round that
            // returns an empty string still counts, so the result can hold fewer than numBonus
            // entries. For example, two non-zero bonuses with numBonus 3 give two rounds and at
            // most two keys.
            while (count < numBonus)
            {
                string result2 = SGConfigManager.configBonusAttribute.RandomBonusByDropWeight(listKeyBonusAttribute, configEquip.dropweightBonusAttribute);
                if (!string.IsNullOrEmpty(result2))
                {
                    // The stored value is the rarity argument, not the bonus amount, which stays
                    // in the row.
                    result[result2] = rarity;
                    listKeyBonusAttribute.Remove(result2);
                }
                count++;
            }
        }

        return result;
    }

}
