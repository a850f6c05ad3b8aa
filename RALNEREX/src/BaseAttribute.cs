/*
 * Holds an actor's combat stats as mutable public fields, filled either from a BaseAttributeData
 * record by the constructor or from another BaseAttribute scaled by level, tier, star and rarity
 * in GetBaseAttribute_byLevel, which reads growth and weight values from SGConfigManager tables.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseAttribute
{
    /// <summary>
    /// Signature for the onValueChange event; handlers receive the attribute set that changed.
    /// </summary>
    public delegate void OnValueChange(BaseAttribute att);

    protected GameObject owningActor;
    public int maxHP;
    public float atkDamage;
    public float atkSpeed;
    public float atkRange;
    public float movSpeed;
    public float weight;
    public float dropWeightBonusAttribute;

    public float carryWeight;
    public float critChance;
    public float pushBack;
    public float cooldownReduction;
    public float cleaveDamage;

    public float incrCritRate;
    public float incrAtkSpd;
    public float incrSpellDmg;
    public BaseAttribute()
    {
    }

    /// <summary>
    /// Copies the stats both classes share; carryWeight, pushBack and dropWeightBonusAttribute have
    /// no source in BaseAttributeData and stay 0, while the data's critDamage, lifeSteal and
    /// evasion have no field here.
    /// </summary>
    public BaseAttribute(GameObject owningActor, BaseAttributeData data)
    {
        this.owningActor = owningActor;
        maxHP = data.maxHP;
        atkDamage = data.atkDamage;
        atkSpeed = data.atkSpeed;
        atkRange = data.atkRange;
        movSpeed = data.movSpeed;
        weight = data.weight;
        critChance = data.critChance;
        cooldownReduction = data.cooldownReduction;
        cleaveDamage = data.cleaveDamage;

        incrCritRate = data.incrCritRate;
        incrAtkSpd = data.incrAtkSpd;
        incrSpellDmg = data.incrSpellDmg;
    }

    /// <summary>
    /// Builds a new instance and leaves data unchanged; owningActor stays unset. maxHP and
    /// atkDamage use base-stat growth, incrAtkSpd, incrSpellDmg and movSpeed use sub-stat growth,
    /// and the remaining stats are copied as they are.
    /// </summary>
    public static BaseAttribute GetBaseAttribute_byLevel(BaseAttribute data, int level, int tier, int star,int rarity)
    {
        var result = new BaseAttribute();
        // Zero stats skip the growth lookup and stay 0.
        if (data.maxHP != 0)
        {
            // The int cast truncates the grown value, so 12.7 is stored as 12, even for float
            // fields such as atkDamage.
            result.maxHP = (int)SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(data.maxHP, tier, level);
        }

        if (data.atkDamage != 0)
        {
            result.atkDamage = (int)SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(data.atkDamage, tier, level);
        }

        result.critChance = data.critChance;

        result.cooldownReduction = data.cooldownReduction;
        
        result.incrCritRate = data.incrCritRate;
        
        if (data.incrAtkSpd != 0)
            result.incrAtkSpd = (int)SGConfigManager.configItemUpgrade.GetSubStatsGrowth(data.incrAtkSpd, tier, level);
        if (data.incrSpellDmg != 0)
            result.incrSpellDmg = (int)SGConfigManager.configItemUpgrade.GetSubStatsGrowth(data.incrSpellDmg, tier, level);
        if (data.movSpeed != 0)
            result.movSpeed = (int)SGConfigManager.configItemUpgrade.GetSubStatsGrowth(data.movSpeed, tier, level);
        
        result.carryWeight = data.carryWeight;
        
        // Adds the star's increaseWeight and the rarity's weight to the base weight, then
        // truncates to a whole number; rarity is cast straight to ItemRarity.
        result.weight = (int)(data.weight + SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(star)
                                  .GetStarStat().increaseWeight +  SGConfigManager.configItemWeight.GetWeightByRarity((ItemRarity)rarity));
        
        result.atkSpeed = data.atkSpeed;
        
        result.atkRange = data.atkRange;
        
        result.cleaveDamage = data.cleaveDamage;
        
        result.pushBack = data.pushBack;

        return result;
    }
    
    
    

    public event OnValueChange onValueChange;
}
