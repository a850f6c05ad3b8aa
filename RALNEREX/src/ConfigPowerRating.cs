/*
 * Holds power rating weights for stats, character values and card rarities in rows keyed by id.
 * The table also caches its first row for direct access.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigPowerRatingRecord
{
    public int id;
    public float attackDPS;
    public float hitpoints;
    public float critChance;
    public float critDamage;
    public float lifeSteal;
    public float range;
    public float areaDamage;
    public float spellDamageResist;
    public float reduceAtkDamage; // reduce Attack Virtual
    public float thorns;
    public float movSpeed;

    //character
    public float level;
    public float cooldownReduction;
    public float spellAmplification;

    //item
    public float commonCard;
    public float rareCard;
    public float epicCard;
    public float legendaryCard;
    public float immortalCard;
    public float ultimateCard;
}

/// <summary>
/// Config Character - weapon - equipment Power Rating.
/// </summary>
public class ConfigPowerRating : SGConfigDataTable<ConfigPowerRatingRecord>
{
    /// <summary>
    /// Holds the first row after each rebuild, or null with a warning when the table is empty. Code
    /// reading it directly must handle the null case.
    /// </summary>
    public ConfigPowerRatingRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        if (Records.Count > 0)
        {
            record = Records[0];
        }
        else
        {
            UnityEngine.Debug.LogWarning("Empty Record");
            record = null;
        }
    }

    /// <summary>
    /// Looks up by the "id" field, so the argument is a row id.
    /// </summary>
    public ConfigPowerRatingRecord GetConfigByLevel(int _id)
    {
        return GetRecordByIndex<int>("id", _id);
    }
}
