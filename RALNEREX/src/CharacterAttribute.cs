/*
 * Holds a character's combat stats, seeded from BaseAttributeData or copied from another instance.
 * Seven stats go through setters that cap values at a per-stat maximum read from
 * SGConfigManager.configMaxValueAttributes. That config must therefore be loaded before those
 * setters run, including inside the data constructor and CloneAttribute. The remaining stats are
 * plain public fields with no limits.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterAttribute
{
    /// <summary>
    /// Each member's integer value, from AttackSpeed as 0 through Thorns as 6, is the config id
    /// looked up for that cap. Reordering or inserting members changes which limit each stat gets.
    /// </summary>
    private enum MaxAttribute
    {
        AttackSpeed,
        CooldownReduction,
        CriticalRate,
        CriticalDamage,
        AttackDamageReduction,
        SpellDamageReduction,
        Thorns
    }

    /// <summary>
    /// Set only by the data constructor; nothing in this class reads it.
    /// </summary>
    protected GameObject owningActor;
    public int maxHP;
    public float atkDamage;
    private float _atkSpeed;
    public float atkRange;
    public float movSpeed;
    public float weight;
    private float _critChance;
    /// <summary>
    /// Unlike critChance, these two are uncapped plain fields, and neither constructor nor
    /// CloneAttribute sets them.
    /// </summary>
    public float critChanceEachAttack;
    public float critChanceCurrent;
    private float _critDamage;
    public float lifeSteal;
    public float evasion;
    public float cleaveDamage;
    public float pushBack;
    private float _cooldownReduction;
    public float spellAmplification;
    private float _spellDamageResist;
    private float _thorn;
    private float _reduceAtkDamage;
    public float reduceMagicDamage;
    public float reduceTimeEffect;
    public int reflectAtkDamage;
    public float furyPower;
    public float powerRating;

    /// <summary>
    /// Leaves every field at its default, with no owner and no config lookup.
    /// </summary>
    public CharacterAttribute()
    {
    }

    /// <summary>
    /// Copies only the base stats from data, sending the capped ones through their setters; every
    /// other stat stays at its default zero.
    /// </summary>
    public CharacterAttribute(GameObject owningActor, BaseAttributeData data)
    {
        this.owningActor = owningActor;
        this.maxHP = data.maxHP;
        this.atkDamage = data.atkDamage;
        this.atkSpeed = data.atkSpeed;
        this.atkRange = data.atkRange;
        this.movSpeed = data.movSpeed;
        this.weight = data.weight;
        this.critChance = data.critChance;
        this.cooldownReduction = data.cooldownReduction;
    }
    /// <summary>
    /// Caps only from above. With a configured max of 2.5, assigning 3 stores 2.5 and assigning 2
    /// stores 2, while negative values pass unchanged. The config lookup runs on every assignment,
    /// and twice when the cap applies.
    /// </summary>
    public float atkSpeed
    {
        get { return this._atkSpeed; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.AttackSpeed).max)
            {
                this._atkSpeed = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.AttackSpeed).max;
            }
            else
            {
                this._atkSpeed = value;
            }
        }
    }
    public float critChance
    {
        get { return this._critChance; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CriticalRate).max)
            {
                this._critChance = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CriticalRate).max;
            }
            else
            {
                this._critChance = value;
            }
        }
    }
    public float critDamage
    {
        get { return this._critDamage; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CriticalDamage).max)
            {
                this._critDamage = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CriticalDamage).max;
            }
            else
            {
                this._critDamage = value;
            }
        }
    }
    public float cooldownReduction
    {
        get { return this._cooldownReduction; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CooldownReduction).max)
            {
                this._cooldownReduction = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.CooldownReduction).max;
            }
            else
            {
                this._cooldownReduction = value;
            }
        }
    }
    public float spellDamageResist
    {
        get { return this._spellDamageResist; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.SpellDamageReduction).max)
            {
                this._spellDamageResist = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.SpellDamageReduction).max;
            }
            else
            {
                this._spellDamageResist = value;
            }
        }
    }
    public float thorn
    {
        get { return this._thorn; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.Thorns).max)
            {
                this._thorn = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.Thorns).max;
            }
            else
            {
                this._thorn = value;
            }
        }
    }
    /// <summary>
    /// Uses the AttackDamageReduction entry, while spellDamageResist uses SpellDamageReduction;
    /// reduceMagicDamage has no cap and stays a plain field.
    /// </summary>
    public float reduceAtkDamage
    {
        get { return this._reduceAtkDamage; }
        set
        {
            if (value > SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.AttackDamageReduction).max)
            {
                this._reduceAtkDamage = SGConfigManager.configMaxValueAttributes.GetConfigById((int)CharacterAttribute.MaxAttribute.AttackDamageReduction).max;
            }
            else
            {
                this._reduceAtkDamage = value;
            }
        }
    }

    /// <summary>
    /// Copies stats field by field from data, passing capped stats back through their setters so
    /// they are re-capped against the current config. owningActor, evasion, critChanceEachAttack,
    /// critChanceCurrent, furyPower and powerRating are not copied and keep this instance's values.
    /// </summary>
    public void CloneAttribute(CharacterAttribute data)
    {
        this.maxHP = data.maxHP;
        this.atkDamage = data.atkDamage;
        this.atkSpeed = data.atkSpeed;
        this.atkRange = data.atkRange;
        this.movSpeed = data.movSpeed;
        this.weight = data.weight;
        this.critChance = data.critChance;
        this.critDamage = data.critDamage;
        this.lifeSteal = data.lifeSteal;
        this.cleaveDamage = data.cleaveDamage;
        this.pushBack = data.pushBack;
        this.cooldownReduction = data.cooldownReduction;
        this.spellAmplification = data.spellAmplification;
        this.spellDamageResist = data.spellDamageResist;
        this.thorn = data.thorn;
        this.reduceAtkDamage = data.reduceAtkDamage;
        this.reduceMagicDamage = data.reduceMagicDamage;
        this.reduceTimeEffect = data.reduceTimeEffect;
        this.reflectAtkDamage = data.reflectAtkDamage;
    }
}
