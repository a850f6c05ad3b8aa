/*
 * Static lookup helpers that turn item ids, enum values and numeric codes into item classes,
 * tiers, rarities, display names and bonus stat values, keeping no state between calls. Numeric
 * item ids are decoded by digit bands: the millions digit picks the class, the ten-thousands digit
 * of the last five digits picks tier or ability rarity, and the last four digits split weapons
 * from other equipment. GetBonusAttributes uses GetItemClassById to choose which config table
 * supplies base bonus values, then scales each one by a rarity rate and a level.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ADSharedUtils
{

    /// <summary>
    /// Animation-speed multipliers indexed by the integer value of WeaponType; there are nine
    /// entries, so only enum values 0 to 8 can be looked up.
    /// </summary>
    private static readonly float[] BASE_WEAPON_SPEED = new float[]
        {0.8f, 1.5f, 1f, 1.5f, 1f, 1.0f, 0.8f, 1.0f, 1.1f}; // only support weapon type

    /// <summary>
    /// Scales an attack speed by the weapon's entry in BASE_WEAPON_SPEED; for example atkSpeed 1.2
    /// with a weapon type whose value is 1 gives 1.2 × 1.5 = 1.8.
    /// </summary>
    public static float AtkSpeedToScaleAnim(float atkSpeed, WeaponType weaponType)
    {
        return atkSpeed * BASE_WEAPON_SPEED[(int)weaponType];
    }

    /// <summary>
    /// Checks only the DayOfWeek of the value as passed, with no time-zone conversion, so the
    /// caller decides whether local or server time is tested.
    /// </summary>
    public static bool IsOnWeekend(DateTime dateTime)
    {
        return dateTime.DayOfWeek == DayOfWeek.Saturday || dateTime.DayOfWeek == DayOfWeek.Sunday;
    }

    /// <summary>
    /// Chest and shield markers are matched as substrings before any parsing, then the parsed
    /// number is classified by its millions band.
    /// </summary>
    public static string GetItemClassById(string itemId)
    {
        // Contains matches anywhere in the string, so these checks must run before the numeric
        // parse, which would turn such ids into 0.
        if (itemId.Contains("CH_"))
            return "Chest";
        if (itemId.Contains("Shield_"))
            return "Shield";
        var id = 0;
        // A string that does not parse leaves id at 0, which falls in no band and returns the
        // empty string.
        int.TryParse(itemId, out id);
        if (id >= 3000000 && id < 4000000)
        {
            return "Ability";
        }
        else if (id >= 1000000 && id < 2000000)
        {
            return "Character";
        }
        else if (id >= 2000000 && id < 3000000)
        {
            // These three steps compute id modulo 10000: for 2,001,500 remain becomes 2,000,000
            // and offset 1,500, so it is a Weapon; 2,015,000 gives offset 5,000, an Equipment.
            var remain = id / 10000;
            remain *= 10000;
            var offset = id - remain;
            if (offset >= 0 && offset < 4000)
                return "Weapon";
            else
                return "Equipment";
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns a tier from 0 to 5 taken from the ten-thousands digit of the id's last five digits,
    /// the same range that GetTierName has names for.
    /// </summary>
    public static int GetItemTierById(string itemId)
    {
        if (itemId.Contains("CH_"))
            return 0;
        var id = 0;
        int.TryParse(itemId, out id);
        // Same modulo step with 100000: 2,023,456 gives offset 23,456, which lands in the
        // 20000–29999 band and returns tier 1.
        var remain = id / 100000;
        remain *= 100000;
        var offset = id - remain;
        if (offset >= 10000 && offset < 20000)
            return 0;
        if (offset >= 20000 && offset < 30000)
            return 1;
        if (offset >= 30000 && offset < 40000)
            return 2;
        if (offset >= 40000 && offset < 50000)
            return 3;
        if (offset >= 50000 && offset < 60000)
            return 4;
        if (offset >= 60000 && offset < 70000)
            return 5;

        // Offsets below 10000 or from 70000 up, and ids that fail to parse, return 0, the same
        // value as the first band.
        return 0;
    }

    /// <summary>
    /// Reads rarity from the same digit band as GetItemTierById but shifted by one: band 2 is Rare
    /// and lower bands are Common; for example 3,045,000 has offset 45,000 and returns Legendary.
    /// </summary>
    public static AbilityRarity GetAbilityRateById(int id)
    {
        var remain = id / 100000;
        remain *= 100000;
        var offset = id - remain;
        if (offset >= 20000 && offset < 30000)
            return AbilityRarity.Rare;
        if (offset >= 30000 && offset < 40000)
            return AbilityRarity.Epic;
        if (offset >= 40000 && offset < 50000)
            return AbilityRarity.Legendary;
        if (offset >= 50000 && offset < 60000)
            return AbilityRarity.Immortal;
        if (offset >= 60000 && offset < 70000)
            return AbilityRarity.Ultimate;

        // Offsets under 20000 or from 70000 up land here.
        return AbilityRarity.Common;
    }

    /// <summary>
    /// SILVER and any value without its own case map to CH_SILVER.
    /// </summary>
    public static string GetChestIdByType(ChestType chestType)
    {
        switch (chestType)
        {
            case ChestType.GOLD:
                return "CH_GOLDEN";
            case ChestType.PLATINUM:
                return "CH_PLATINUM";
            case ChestType.CRYSTAL:
                return "CH_CRYSTAL";
            case ChestType.EPIC:
                return "CH_EPIC";
            case ChestType.LEGENDARY:
                return "CH_LEGENDARY";
            case ChestType.IMMORTAL:
                return "CH_IMMORTAL";
            default:
                return "CH_SILVER";
        }
    }

    /// <summary>
    /// Returns 1–6 for the chest ids in the same order GetChestIdByType lists them; CH_SILVER,
    /// unknown strings and null all match no case and give 0.
    /// </summary>
    public static int GetChestTypeById(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN":
                return 1;
            case "CH_PLATINUM":
                return 2;
            case "CH_CRYSTAL":
                return 3;
            case "CH_EPIC":
                return 4;
            case "CH_LEGENDARY":
                return 5;
            case "CH_IMMORTAL":
                return 6;
        }

        return 0;
    }

    /// <summary>
    /// Rare maps to 1 while Epic jumps to 4, so chest numbers 2 and 3 are never produced here, and
    /// Immortal and Ultimate share 6.
    /// </summary>
    public static int GetChestTypeByItemRarity(ItemRarity rarity)
    {
        switch (rarity)
        {
            case ItemRarity.Common:
                return 0;
            case ItemRarity.Rare:
                return 1;
            case ItemRarity.Epic:
                return 4;
            case ItemRarity.Legendary:
                return 5;
            case ItemRarity.Immortal:
                return 6;
            case ItemRarity.Ultimate:
                return 6;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Unlike GetChestTypeById this never yields an empty result: anything unmatched, null
    /// included, reads as Silver Chest.
    /// </summary>
    public static string GetChestNameById(string chestId)
    {
        switch (chestId)
        {
            case "CH_GOLDEN":
                return "Golden Chest";
            case "CH_PLATINUM":
                return "Platinum Chest";
            case "CH_CRYSTAL":
                return "Crystal Chest";
            case "CH_EPIC":
                return "Epic Chest";
            case "CH_LEGENDARY":
                return "Legendary Chest";
            case "CH_IMMORTAL":
                return "Immortal Chest";
        }

        return "Silver Chest";
    }

    /// <summary>
    /// Gives the same names as GetChestNameById for the matching types, again with Silver Chest as
    /// the fallback.
    /// </summary>
    public static string GetChestNameByType(ChestType chestType)
    {
        switch (chestType)
        {
            case ChestType.SILVER:
                return "Silver Chest";
            case ChestType.GOLD:
                return "Golden Chest";
            case ChestType.PLATINUM:
                return "Platinum Chest";
            case ChestType.CRYSTAL:
                return "Crystal Chest";
            case ChestType.EPIC:
                return "Epic Chest";
            case ChestType.LEGENDARY:
                return "Legendary Chest";
            case ChestType.IMMORTAL:
                return "Immortal Chest";
            default:
                return "Silver Chest";
        }
    }

    /// <summary>
    /// Ranks 1–21 come in groups of three per division (1–3 Bronze, 4–6 Silver, up to 19–21
    /// Challenger); 25 is Legend, and 22–24, negatives and any other value return the empty string.
    /// </summary>
    public static string GetRankNameDefination(int rank)
    {
        switch (rank)
        {
            case 0:
                return "UnRanked";
            case 1:
                return "Bronze I";
            case 2:
                return "Bronze II";
            case 3:
                return "Bronze III";
            case 4:
                return "Silver I";
            case 5:
                return "Silver II";
            case 6:
                return "Silver III";
            case 7:
                return "Gold I";
            case 8:
                return "Gold II";
            case 9:
                return "Gold III";
            case 10:
                return "Platinum I";
            case 11:
                return "Platinum II";
            case 12:
                return "Platinum III";
            case 13:
                return "Diamond I";
            case 14:
                return "Diamond II";
            case 15:
                return "Diamond III";
            case 16:
                return "Master I";
            case 17:
                return "Master II";
            case 18:
                return "Master III";
            case 19:
                return "Challenger I";
            case 20:
                return "Challenger II";
            case 21:
                return "Challenger III";
            case 25:
                return "Legend";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// NONE and any value without a case both read as No Clan.
    /// </summary>
    public static string GetNameMemberType(ClanMemberType memberType)
    {
        switch (memberType)
        {
            case ClanMemberType.NONE:
                return "No Clan";
            case ClanMemberType.MEMBER:
                return "Member";
            case ClanMemberType.ELDER:
                return "Elder";
            case ClanMemberType.CO_LEADER:
                return "Co-Leader";
            case ClanMemberType.LEADER:
                return "Leader";
            default :
                return "No Clan";
        }
    }

    /// <summary>
    /// Starts from Ultimate, so any rarity outside 0–5, negatives included, is named Ultimate
    /// rather than left blank.
    /// </summary>
    public static string GetRarityName(int rarity)
    {
        var name = "Ultimate"; //Default
        switch (rarity)
        {
            case 0:
                name = "Common";
                break;
            case 1:
                name = "Rare";
                break;
            case 2:
                name = "Epic";
                break;
            case 3:
                name = "Legendary";
                break;
            case 4:
                name = "Immortal";
                break;
            case 5:
                name = "Ultimate";
                break;
        }

        return name;
    }

    /// <summary>
    /// Indices 0–5 match the tiers GetItemTierById returns; any other value yields the empty
    /// string.
    /// </summary>
    public static string GetTierName(int tier)
    {
        var name = string.Empty;
        switch (tier)
        {
            case 0:
                name = "Wooden";
                break;
            case 1:
                name = "Stone";
                break;
            case 2:
                name = "Bronze";
                break;
            case 3:
                name = "Silver";
                break;
            case 4:
                name = "Golden";
                break;
            case 5:
                name = "Crystal";
                break;
        }

        return name;
    }

    /// <summary>
    /// Prefers the country over the continent: the continent is returned only when the country is
    /// empty or absent from PFLeaderboardCollection.LOCATIONS, and the empty string means neither
    /// is listed.
    /// </summary>
    public static string GetNameLocationAvaiable(string country, string continent)
    {
        if (!string.IsNullOrEmpty(country) && PFLeaderboardCollection.LOCATIONS.Contains(country))
        {
            return country;

        }
        else if (!string.IsNullOrEmpty(continent) && PFLeaderboardCollection.LOCATIONS.Contains(continent))
        {
            return continent;
        }

        return string.Empty;
    }

    /// <summary>
    /// default EquipmentType.weapon, if error
    /// </summary>
    public static EquipmentType GetEquipmentTypeById(int itemId)
    {
        // Only ids that GetItemClassById classes as Equipment are looked up in the equipment
        // config; weapons, other classes and ids with no config entry all reach the Weapon
        // fallback.
        var itemClass = GetItemClassById(itemId.ToString());
        if (itemClass.Equals("Equipment"))
        {
            var conf = SGConfigManager.configEquipment.GetEquipmentByID(itemId);
            if (conf != null)
            {
                return (EquipmentType)conf.type;
            }

          
        }

        return EquipmentType.Weapon;
    }

    /// <summary>
    /// Compares against the integer values of EquipmentType; a value with no case keeps the generic
    /// label Equipment.
    /// </summary>
    public static string GetEquipmentName(int _type)
    {
        string type = "Equipment";
        switch (_type)
        {
            case (int)EquipmentType.Weapon:
                type = "Weapon";
                break;
            case (int)EquipmentType.Armor:
                type = "Armor";
                break;
            case (int)EquipmentType.Helmet:
                type = "Helmet";
                break;
            case (int)EquipmentType.Boots:
                type = "Boots";
                break;
            case (int)EquipmentType.Gloves:
                type = "Gloves";
                break;
            case (int)EquipmentType.Accessory:
                type = "Accessory";
                break;
        }

        return type;
    }

    /// <summary>
    /// Each bonus stat is base value × (rate + level − 1): the base comes from the item's weapon or
    /// equipment config, the rate from the int stored for that stat in bonusAttributesDict. A base
    /// of 10, a rate of 1.2 and level 3 give 10 × 3.2 = 32; at the default level 1 the result is
    /// base × rate.
    /// </summary>
    public static BonusAttribute GetBonusAttributes(int itemId, Dictionary<string, int> bonusAttributesDict, int bonusAttributesLevel = 1)
    {
        var  result = new BonusAttribute();
        var rate = 0f;
        var itemClass = GetItemClassById(itemId.ToString());
        // Stays an empty dictionary for ids that are neither Equipment nor Weapon, such as
        // abilities or characters.
        var root = new Dictionary<string, float>();
        if (itemClass.Equals("Equipment"))
        {
            var conf = SGConfigManager.configEquipment.GetEquipmentByID(itemId);
            root = conf.GetBonusAttributesValue();
        }
        else if(itemClass.Equals("Weapon"))
        {
            var conf = SGConfigManager.configWeapon.GetWeaponByID(itemId);
            root = conf.GetBonusAttributesValue();
         
        }

        // Each block runs only when its stat key is present in bonusAttributesDict; stats left out
        // keep the float default of 0 in the result.
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusDamage))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusDamage,bonusAttributesDict[StatBonusAttribute.BonusDamage]);
            result.bonusDamage = root.TryGetOrDefault(StatBonusAttribute.BonusDamage) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusIncrAtkSpd))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusIncrAtkSpd,bonusAttributesDict[StatBonusAttribute.BonusIncrAtkSpd]);
            result.bonusIncrAtkSpd = root.TryGetOrDefault(StatBonusAttribute.BonusIncrAtkSpd) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusMovSpeed))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusMovSpeed,bonusAttributesDict[StatBonusAttribute.BonusMovSpeed]);
            result.bonusMovSpeed = root.TryGetOrDefault(StatBonusAttribute.BonusMovSpeed) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusCritChance))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusCritChance,bonusAttributesDict[StatBonusAttribute.BonusCritChance]);
            result.bonusCritChance = root.TryGetOrDefault(StatBonusAttribute.BonusCritChance) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusCritDamage))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusCritDamage,bonusAttributesDict[StatBonusAttribute.BonusCritDamage]);
            result.bonusCritDamage = root.TryGetOrDefault(StatBonusAttribute.BonusCritDamage) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusPushBack))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusPushBack,bonusAttributesDict[StatBonusAttribute.BonusPushBack]);
            result.bonusPushBack = root.TryGetOrDefault(StatBonusAttribute.BonusPushBack) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusIncrCarryWeight))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusIncrCarryWeight,bonusAttributesDict[StatBonusAttribute.BonusIncrCarryWeight]);
            result.bonusIncrCarryWeight = root.TryGetOrDefault(StatBonusAttribute.BonusIncrCarryWeight) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusLifeSteal))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusLifeSteal,bonusAttributesDict[StatBonusAttribute.BonusLifeSteal]);
            result.bonusLifeSteal = root.TryGetOrDefault(StatBonusAttribute.BonusLifeSteal) * (rate + bonusAttributesLevel -1);
        }

        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusCleaveDamage))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusCleaveDamage,bonusAttributesDict[StatBonusAttribute.BonusCleaveDamage]);
            result.bonusCleaveDamage = root.TryGetOrDefault(StatBonusAttribute.BonusCleaveDamage) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusIncrAtkRange))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusIncrAtkRange,bonusAttributesDict[StatBonusAttribute.BonusIncrAtkRange]);
            result.bonusIncrAtkRange = root.TryGetOrDefault(StatBonusAttribute.BonusIncrAtkRange) * (rate + bonusAttributesLevel -1);
        }
        
         
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusCooldownReduction))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusCooldownReduction,bonusAttributesDict[StatBonusAttribute.BonusCooldownReduction]);
            result.bonusCooldownReduction = root.TryGetOrDefault(StatBonusAttribute.BonusCooldownReduction) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusSpellAmplification))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusSpellAmplification,bonusAttributesDict[StatBonusAttribute.BonusSpellAmplification]);
            result.bonusSpellAmplification = root.TryGetOrDefault(StatBonusAttribute.BonusSpellAmplification) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusMaxHpPercent))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusMaxHpPercent,bonusAttributesDict[StatBonusAttribute.BonusMaxHpPercent]);
            result.bonusMaxHpPercent = root.TryGetOrDefault(StatBonusAttribute.BonusMaxHpPercent) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusAtkDamageReduction))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusAtkDamageReduction,bonusAttributesDict[StatBonusAttribute.BonusAtkDamageReduction]);
            result.bonusAtkDamageReduction = root.TryGetOrDefault(StatBonusAttribute.BonusAtkDamageReduction) * (rate + bonusAttributesLevel -1);
        }
         
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusSpellDamageResist))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusSpellDamageResist,bonusAttributesDict[StatBonusAttribute.BonusSpellDamageResist]);
            result.bonusSpellDamageResist = root.TryGetOrDefault(StatBonusAttribute.BonusSpellDamageResist) * (rate + bonusAttributesLevel -1);
        }
        
        if (bonusAttributesDict.ContainsKey(StatBonusAttribute.BonusThorn))
        {
            rate = SGConfigManager.configBonusAttribute.GetRateBonusByRarityAttribute(StatBonusAttribute.BonusThorn,bonusAttributesDict[StatBonusAttribute.BonusThorn]);
            result.bonusThorn = root.TryGetOrDefault(StatBonusAttribute.BonusThorn) * (rate + bonusAttributesLevel -1);
        }

        // Sixteen stats are filled by the blocks above; bonusEvasion is not among them and stays
        // 0.
        return result;
    }
    /// <summary>
    /// Reflects over the object's public fields and collects each nonzero one whose name contains
    /// lowercase bonus and that is not marked NonSerialized, keyed by field name; a BonusAttribute
    /// with only bonusDamage = 32 becomes a one-entry dictionary bonusDamage → 32.
    /// </summary>
    public static Dictionary<string, float> GetBonusAttributesValue_Dictionary(object ob)
    {
        var result = new Dictionary<string, float>();
        Type type = ob.GetType();
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            // Every public field whose name contains bonus must be a float, because the value is
            // unboxed with a float cast; zero values are skipped so only stats that were set
            // appear.
            if (!field.IsPrivate && !field.IsNotSerialized && field.Name.Contains("bonus") && (float)field.GetValue(ob) != .0f)
            {
                result.Add(field.Name, (float)field.GetValue(ob));
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the value of whichever entry the enumeration yields first and ignores the rest; null
    /// or empty input gives 0.
    /// </summary>
    public static int GetRarityInBonusAttribute(Dictionary<string, int> bonusAttr)
    {
        if (bonusAttr == null || bonusAttr.Count <= 0)
            return 0;
        foreach (var rarity in bonusAttr)
        {
            return rarity.Value;
        }

        return 0;
    }

    /// <summary>
    /// Reads the item_bonus entry of the PlayFab item's CustomData, parses it as JSON into a
    /// name-to-int dictionary and passes that to GetRarityInBonusAttribute.
    /// </summary>
    public static int GetRarityItemInstance(PlayFab.ClientModels.ItemInstance itemInstance)
    {
        if (itemInstance == null || itemInstance.CustomData == null)
            return 0;
        var result = 0;
        var bonusAttributes = string.Empty;
        // When the key is missing TryGetValue sets bonusAttributes to null, which the next check
        // treats like an empty string, so 0 is returned.
        itemInstance.CustomData.TryGetValue("item_bonus", out bonusAttributes);
        if (!string.IsNullOrEmpty(bonusAttributes))
        {
            var dictAtt = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string,int>>(bonusAttributes);
            return GetRarityInBonusAttribute(dictAtt);
        }
        
        return result;
    }

    /// <summary>
    /// Counts days left in a 28-day span of four weeks: the weekday becomes a Monday-based index
    /// (Monday 0 to Saturday 5, Sunday 6), and full weeks passed are subtracted. Sunday is
    /// special-cased because DayOfWeek counts it as 0. Wednesday with CurWeekly 1 gives 28 − 7 − 2
    /// − 1 = 18; Sunday with CurWeekly 3 gives 28 − 21 − 6 − 1 = 0.
    /// </summary>
    public static int GetEndDaySeason(DateTime timeserver, int CurWeekly)
    {
        var dayleftLastWeekly = 28 - (CurWeekly * 7) - (timeserver.DayOfWeek == DayOfWeek.Sunday
                                ? 6
                                : (int)(timeserver.DayOfWeek - 1)) - 1;
        return dayleftLastWeekly;
    }
}
