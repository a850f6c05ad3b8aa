/// <summary>
/// String keys naming ability and equipment stats, with a second class for bonus attribute keys.
/// All are public static fields rather than constants, so they can be reassigned at runtime and
/// cannot serve as switch case labels.
/// </summary>
public class StatAbilityAndEquipment
{
    public static string Damage = "damage";
    public static string Duration = "duration";
    public static string HitPoint = "hp";
    public static string Cooldown = "cooldown";
    public static string EffectRange = "effectRange";
    public static string CastRange = "castRange";
    public static string AttackRangePlus = "atkRangePlus";
    public static string Summon = "summon";
    /// <summary>
    /// Unlike its neighbours, this value starts with a capital letter, and string key matching is
    /// case-sensitive.
    /// </summary>
    public static string SummonLevel = "SummonLevel";
    public static string AttackSpeed = "attackSpd";
    public static string AttackRange = "atkRange";
    public static string MovementSpeed = "movSpd";
    public static string DamagePercent = "damagePercent";
    public static string AttackSpeedPercent = "attackSpdPercent";
    public static string MovementSpeedPercent = "movSpdPercent";
    public static string SelfDamagePercent = "selfDmgPercent";
    /// <summary>
    /// Values do not always follow property names, so search by value: here it is "healperSec", and
    /// ReflectDamage below is "damageReturn".
    /// </summary>
    public static string Healing_sec = "healperSec";
    public static string ReflectDamage = "damageReturn";
    public static string CriticalDamage = "critDamage";

    public static string LifestealPercent = "lifestealPercent";
    public static string Damage_Sec = "damageperSec";

    public static string MinimumHP = "hpMin";

    public static string AttackDamageResist = "attackDamageRes";
    public static string Chance = "chance";
    public static string Weight = "weight";
    public static string CriticalChance = "critChance";
    public static string PushbackDistance = "pushbackDist";
    public static string PushbackDistanceResist = "pushbackDistRes";
    public static string MaxHPPercent = "maxHPPercent";
    public static string EXPBonus = "expBonus";
    public static string GoldBonus = "goldBonus";
    public static string SpellAmplification = "spellAmp";
    public static string SpellDamage = "spellDmg";
    public static string SpellVamp = "spellVamp";
    public static string SpellDamageResist = "spellDmgRes";
    /// <summary>
    /// The same string "cooldownReduction" is also a ConfigWeaponRecord field name, though only
    /// bonus-named fields enter that record's reflected bonus dictionary.
    /// </summary>
    public static string CooldownReduction = "cooldownReduction";
    public static string ReduceCrowdControlTime = "reduceCCTime";
    public static string CastTime = "castTime";
    public static string NumBlast = "numBlast";
    public static string NumClone = "numClone";
    public static string PushDuration = "pushDuration";
    public static string Heal = "heal";

    /// <summary>
    /// X2, X3 and X4 are bare keys whose values are just their names in lowercase.
    /// </summary>
    public static string X2 = "x2";
    public static string X3 = "x3";
    public static string X4 = "x4";
    public static string HealPercent = "healPercent";
    public static string MaxHP = "maxHP";
    public static string CarryWeight = "carryWeight";
}

/// <summary>
/// Eleven values here match bonus field names on ConfigWeaponRecord, which are the keys
/// GetBonusAttributesValue returns, so they can index that dictionary; the others, such as
/// BonusThorn, have no weapon field, and the weapon's bonusEvasion has no key here.
/// </summary>
public class StatBonusAttribute{
    public static string BonusDamage = "bonusDamage";
    public static string BonusIncrAtkSpd = "bonusIncrAtkSpd";
    public static string BonusMovSpeed = "bonusMovSpeed";
    public static string BonusCritChance = "bonusCritChance";
    public static string BonusCritDamage = "bonusCritDamage";
    public static string BonusPushBack = "bonusPushBack";
    public static string BonusResistPushBack = "bonusResistPushBack";
    public static string BonusLifeSteal = "bonusLifeSteal";
    public static string BonusCleaveDamage = "bonusCleaveDamage";
    public static string BonusIncrAtkRange = "bonusIncrAtkRange";
    public static string BonusIncrPushBack = "bonusIncrPushBack";
    public static string BonusCooldownReduction = "bonusCooldownReduction";
    public static string BonusSpellAmplification = "bonusSpellAmplification";
    public static string BonusSpellVamp = "bonusSpellVamp";
    public static string BonusMaxHpPercent = "bonusMaxHpPercent";
    public static string BonusAtkDamageReduction = "bonusAtkDamageReduction";
    public static string BonusSpellDamageResist = "bonusSpellDamageResist";
    public static string BonusThorn = "bonusThorn";
    public static string BonusReduceCCTime = "bonusReduceCCTime";
    /// <summary>
    /// Its value is spelled "bonusInrCarryWeight", differing from the property name, so stored data
    /// and lookups must use that exact string.
    /// </summary>
    public static string BonusIncrCarryWeight = "bonusInrCarryWeight";
    public static string BonusExp = "bonusExp";
    public static string BonusGold = "bonusGold";
}
