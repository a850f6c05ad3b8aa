/*
 * Weapon stats table indexed by id. Each record holds base stats and flat bonus fields;
 * GetBaseAttributes and GetBonusAttributes copy them into attribute objects, while
 * GetBonusAttributesValue uses reflection to list the nonzero bonus fields by name.
 * GetRandomBonusAttribute feeds those names to the bonus attribute config's drop-weight draw to
 * roll distinct bonuses for one weapon, all tagged with the given rarity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[Serializable]
public class ConfigWeaponRecord
{
    public int id;
    public string displayName;
    public string description;
    public string icon;
    public string modelLOD1;
    public string modelLOD2;
    public int weaponType;
    public int price;
    public int rarity;
    public int tier;

    public float atkDamage;
    public float atkSpeed;
    public float atkRange;
    public float pushBack;
    public float weight;
    public float dropweightBonusAttribute;
    public float projectileSpd;
    public float critChance;
    public float cooldownReduction;
    public float cleaveDamage;
    public float incrCritRate;

    public float bonusDamage;
    public float bonusIncrAtkSpd;
    public float bonusMovSpeed;
    public float bonusCritChance;
    public float bonusCritDamage;
    public float bonusLifeSteal;
    public float bonusCleaveDamage;
    public float bonusIncrAtkRange;
    public float bonusIncrPushBack;
    public float bonusEvasion;
    public float bonusPushBack;
    public float bonusCooldownReduction;

    /// <summary>
    /// Lazily filled cache of nonzero bonus fields, built on the first GetBonusAttributesValue call
    /// and not rebuilt afterwards.
    /// </summary>
    private Dictionary<string, float> bonusAttributesValue;

    public ConfigWeaponRecord()
    {
    }

    /// <summary>
    /// Copies every stat except id, and appends " (Copy)" to both name and description. The private
    /// bonus cache is not copied, so the target keeps whatever cache it had already built.
    /// </summary>
    public void CopyFrom(ConfigWeaponRecord record)
    {
        displayName = record.displayName + " (Copy)";
        description = record.description + " (Copy)";
        icon = record.icon;
        modelLOD1 = record.modelLOD1;
        modelLOD2 = record.modelLOD2;
        weaponType = record.weaponType;
        price = record.price;
        rarity = record.rarity;
        tier = record.tier;

        atkDamage = record.atkDamage;
        atkSpeed = record.atkSpeed;
        atkRange = record.atkRange;
        pushBack = record.pushBack;
        weight = record.weight;
        projectileSpd = record.projectileSpd;
        critChance = record.critChance;
        cooldownReduction = record.cooldownReduction;
        cleaveDamage = record.cleaveDamage;
        incrCritRate = record.incrCritRate;

        bonusDamage = record.bonusDamage;
        bonusIncrAtkSpd = record.bonusIncrAtkSpd;
        bonusMovSpeed = record.bonusMovSpeed;
        bonusCritChance = record.bonusCritChance;
        bonusCritDamage = record.bonusCritDamage;
        bonusLifeSteal = record.bonusLifeSteal;
        bonusCleaveDamage = record.bonusCleaveDamage;
        bonusIncrAtkRange = record.bonusIncrAtkRange;
        bonusIncrPushBack = record.bonusIncrPushBack;
        bonusEvasion = record.bonusEvasion;
        bonusPushBack = record.bonusPushBack;
        bonusCooldownReduction = record.bonusCooldownReduction;
        dropweightBonusAttribute = record.dropweightBonusAttribute;
    }

    #region Get common attributes

    /// <summary>
    /// Fills a new BaseAttribute from the base stat fields; bonus fields are left to
    /// GetBonusAttributes.
    /// </summary>
    public BaseAttribute GetBaseAttributes()
    {
        var baseAttributes = new BaseAttribute();

        baseAttributes.atkDamage = atkDamage;
        baseAttributes.atkSpeed = atkSpeed;
        baseAttributes.atkRange = atkRange;
        baseAttributes.weight = weight;
        baseAttributes.critChance = critChance;
        baseAttributes.pushBack = pushBack;
        baseAttributes.cooldownReduction = cooldownReduction;
        baseAttributes.critChance = critChance;
        baseAttributes.cleaveDamage = cleaveDamage;
        baseAttributes.incrCritRate = incrCritRate;
        baseAttributes.dropWeightBonusAttribute = dropweightBonusAttribute;
        return baseAttributes;
    }

    public BonusAttribute GetBonusAttributes()
    {
        var bonusAttribute = new BonusAttribute()
        {
            bonusDamage = bonusDamage,
            bonusIncrAtkSpd = bonusIncrAtkSpd,
            bonusMovSpeed = bonusMovSpeed,
            bonusCritChance = bonusCritChance,
            bonusCritDamage = bonusCritDamage,
            bonusCleaveDamage = bonusCleaveDamage,
            bonusIncrAtkRange = bonusIncrAtkRange,
            bonusLifeSteal = bonusLifeSteal,
            bonusEvasion = bonusEvasion,
            bonusCooldownReduction = bonusCooldownReduction,
            bonusPushBack = bonusPushBack,

        };
        return bonusAttribute;
    }

    /// <summary>
    /// Reflection lists public fields, and only those whose name contains lowercase "bonus" and
    /// whose value is nonzero are kept, so dropweightBonusAttribute, with a capital B, is skipped.
    /// With bonusDamage 5 and bonusEvasion 2 and the rest zero, it yields {bonusDamage:5,
    /// bonusEvasion:2}. Later field changes are not seen, and callers get the cached dictionary
    /// itself, so editing it changes what later calls return.
    /// </summary>
    public Dictionary<string, float> GetBonusAttributesValue()
    {
        if (bonusAttributesValue == null)
        {
            bonusAttributesValue = new Dictionary<string, float>();
            var props = this.GetType();
            var fields = props.GetFields();
            foreach (FieldInfo field in fields)
            {
                // The unboxing cast to float holds because every public field with "bonus" in its
                // name is a float; a public non-float field with such a name would throw
                // InvalidCastException here.
                if (!field.IsPrivate && !field.IsNotSerialized
                    && field.Name.Contains("bonus") && (float)field.GetValue(this) != 0)
                {
                    bonusAttributesValue.Add(field.Name, (float)field.GetValue(this));
                }
            }
        }

        return bonusAttributesValue;
    }

    #endregion
}


public class ConfigWeapon : SGConfigDataTable<ConfigWeaponRecord>
{
    public ConfigWeapon()
    {
    }

    public override void RebuildIndex()
    {
        RebuildIndexByField<Int32>("id");
    }

    public ConfigWeaponRecord GetWeaponByID(int id)
    {
        return GetRecordByIndex("id", id);
    }

    public List<ConfigWeaponRecord> GetListWeaponByType(WeaponType weaponType)
    {
        var listRecords = new List<ConfigWeaponRecord>();
        for(int i = 0; i < Records.Count; i++)
        {
            // weaponType is stored as an int and cast to the enum for the comparison.
            if ((WeaponType)Records[i].weaponType == weaponType)
            {
                listRecords.Add(Records[i]);
            }
        }
        return listRecords;
    }

    public List<ConfigWeaponRecord> GetListWeaponByTier(int tier)
    {
        var listRecords = new List<ConfigWeaponRecord>();
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].tier == tier)
            {
                listRecords.Add(Records[i]);
            }
        }
        return listRecords;
    }

    /// <summary>
    /// Returns null when the id has no record; otherwise a dictionary of bonus field names, each
    /// mapped to rarity.
    /// </summary>
    public Dictionary<string, int> GetRandomBonusAttribute(int id, int rarity = 1, int numBonus = 1)
    {
        Dictionary<string, int> dictBonusAttribute = null;
        ConfigWeaponRecord weaponRecord = GetRecordByIndex("id", id);
        if(weaponRecord != null)
        {
            dictBonusAttribute = new Dictionary<string, int>();
            var bonusValue = weaponRecord.GetBonusAttributesValue();
            // Caps the request at the number of nonzero bonus fields: asking for 5 from a weapon
            // with 3 gives at most 3.
            if (numBonus > bonusValue.Count) numBonus = bonusValue.Count;

            int i = 0;
            var listBonusKey = new List<string>();
            foreach (var item in bonusValue)
            {
                listBonusKey.Add(item.Key);
            }

            for (; i < numBonus; i++)
            {
                // Each draw picks from the keys still left, weighted by the weapon's
                // dropweightBonusAttribute; an empty result still uses up one of the numBonus
                // turns, so fewer bonuses can come back.
                var key = SGConfigManager.configBonusAttribute.RandomBonusByDropWeight(listBonusKey, weaponRecord.dropweightBonusAttribute);
                if (!String.IsNullOrEmpty(key))
                {
                    dictBonusAttribute[key] = rarity;
                    // Removing the picked key keeps every bonus in the result distinct.
                    listBonusKey.Remove(key);
                }
            }
        }
        return dictBonusAttribute;
    }
}
