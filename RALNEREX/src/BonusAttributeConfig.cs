/*
 * Serializable data holders for bonus stats: BonusAttribute carries one computed value per stat,
 * BonusAttributeInfo a named value range.
 */
using System;
using PlayFab.Json;
using UnityEngine;

/// <summary>
/// ADSharedUtils.GetBonusAttributesValue_Dictionary finds these fields by reflection, so they must
/// stay public floats whose names contain bonus.
/// </summary>
[Serializable]
public class BonusAttribute
{
    public float bonusDamage;
    public float bonusIncrAtkSpd;
    public float bonusMovSpeed;
    public float bonusCritChance;
    public float bonusCritDamage;
    public float bonusPushBack;
    public float bonusIncrCarryWeight;
    public float bonusLifeSteal;
    public float bonusCleaveDamage;
    public float bonusIncrAtkRange;
    public float bonusEvasion;
    public float bonusCooldownReduction;
    public float bonusSpellAmplification;
    public float bonusMaxHpPercent;
    public float bonusAtkDamageReduction;
    public float bonusSpellDamageResist;
    public float bonusThorn;
}


[Serializable]
public class BonusAttributeInfo
{
    public string name;
    public float minValue;
    public float maxValue;

    public BonusAttributeInfo()
    {
    }

    /// <summary>
    /// A single value is stored as both ends of the range, so minValue equals maxValue.
    /// </summary>
    public BonusAttributeInfo(string _name, float value)
    {
        name = _name;
        minValue = maxValue = value;
    }
}
