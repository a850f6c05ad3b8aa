/*
 * Serializable source record of an actor's base combat stats, copied into BaseAttribute by its
 * constructor.
 */
using System;

[Serializable]
public class BaseAttributeData
{
    public int maxHP;
    public float atkDamage;
    public float atkSpeed;
    public float atkRange;
    public float movSpeed;
    public float critChance;
    public float critDamage;
    public float lifeSteal;
    public float evasion;
    public float cooldownReduction;
    public float cleaveDamage;

    public float incrCritRate;
    public float incrAtkSpd;
    public float incrSpellDmg;

    /// <summary>
    /// New instances start with weight 1 rather than 0.
    /// </summary>
    public float weight = 1;
}
