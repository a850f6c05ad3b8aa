using System;
using System.Collections.Generic;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Display helpers (rarity, rank, clan join type, stat units) and the profile look-up of another
/// player.
/// </summary>
public static class ADUtils
{
    private static readonly string[] rarityColors = { "#FFFFFF", "#3FA9FF", "#B264FF", "#FFA800", "#FF4242", "#FF5BD6" };

    /// <summary>
    /// The rarity's translated name (key "UI_" + its English name in capitals), or the English
    /// name when there is no translation.
    /// </summary>
    public static string GetRarityNameLocalize(int rarity)
    {
        return Translate("UI_" + ADSharedUtils.GetRarityName(rarity).ToUpper(), ADSharedUtils.GetRarityName(rarity));
    }

    /// <summary>
    /// The rank's translated name (key "BRONZE_I_NAME", "UNRANKED_NAME", ...), or its English name.
    /// </summary>
    public static string GetRankNameLocalize(int rank)
    {
        return Translate(((UserRank)rank).ToString() + "_NAME", ADSharedUtils.GetRankNameDefination(rank));
    }

    /// <summary>
    /// "#RRGGBB" for rich text.
    /// </summary>
    public static string GetAbilityRarityColorCode(AbilityRarity rarity)
    {
        int i = (int)rarity;
        return rarityColors[i >= 0 && i < rarityColors.Length ? i : 0];
    }

    public static Color GetAbilityColorByRarity(AbilityRarity rarity, float alpha)
    {
        Color color;
        ColorUtility.TryParseHtmlString(GetAbilityRarityColorCode(rarity), out color);
        color.a = alpha;
        return color;
    }

    /// <summary>
    /// The translated rarity name in the rarity's colour.
    /// </summary>
    public static string GetAbilityRarityText(AbilityRarity rarity)
    {
        return string.Format("<color={0}>{1}</color>", GetAbilityRarityColorCode(rarity), GetRarityNameLocalize((int)rarity));
    }

    /// <summary>
    /// The unit shown after a stat's value: "%" for rates and chances, "s" for durations and
    /// cooldowns, "m" for ranges and radii, nothing otherwise.
    /// </summary>
    public static string GetUnitStat(this string statId)
    {
        if (string.IsNullOrEmpty(statId))
            return string.Empty;
        string id = statId.ToLower();
        if (id.Contains("percent") || id.Contains("rate") || id.Contains("chance") || id.EndsWith("pct"))
            return "%";
        if (id.Contains("duration") || id.Contains("cooldown") || id.Contains("time"))
            return "s";
        if (id.Contains("range") || id.Contains("radius") || id.Contains("distance"))
            return "m";
        return string.Empty;
    }

    /// <summary>
    /// 0 open, 1 by invitation, 2 closed.
    /// </summary>
    public static string GetClanJoinType(int joinType)
    {
        switch (joinType)
        {
            case 0: return Translate("UI_CLAN_OPEN", "Open");
            case 1: return Translate("UI_CLAN_INVITATION", "Invitation");
            default: return Translate("UI_CLAN_CLOSED", "Closed");
        }
    }

    /// <summary>
    /// A chest item's rarity from its custom data ("item_bonus" JSON, first value), Common without.
    /// </summary>
    public static AbilityRarity GetOpenChestItemRarity(Dictionary<string, string> customData)
    {
        string bonus;
        if (customData == null || !customData.TryGetValue("item_bonus", out bonus) || string.IsNullOrEmpty(bonus))
            return AbilityRarity.Common;
        var attrs = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(bonus);
        return (AbilityRarity)ADSharedUtils.GetRarityInBonusAttribute(attrs);
    }

    public static string GetNameWeaponType(int type)
    {
        return Enum.IsDefined(typeof(WeaponType), type) ? ((WeaponType)type).ToString() : type.ToString();
    }

    /// <summary>
    /// Another player's profile, statistics and data; the callback gets null when that fails.
    /// </summary>
    public static void GetUserData(string playFabId, Action<GetPlayerCombinedInfoResult> callback)
    {
        PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest
        {
            PlayFabId = playFabId,
            InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            {
                GetPlayerProfile = true,
                GetPlayerStatistics = true,
                GetUserReadOnlyData = true,
                GetUserData = true,
                ProfileConstraints = new PlayerProfileViewConstraints
                {
                    ShowDisplayName = true,
                    ShowLocations = true,
                    ShowStatistics = true
                }
            }
        }, res => callback?.Invoke(res), err =>
        {
            Debug.LogError(err.GenerateErrorReport());
            callback?.Invoke(null);
        });
    }

    /// <summary>
    /// A new weapon's stat lines as the item popup shows them: damage, then cooldown reduction and
    /// critical chance when the weapon has them.
    /// </summary>
    public static List<LineInfoStatsData> GetMainStatsForLineInfo(ConfigWeaponRecord weapon)
    {
        List<LineInfoStatsData> lines = new List<LineInfoStatsData>();
        AddStatLine(lines, StatAbilityAndEquipment.Damage, weapon.atkDamage, true);
        AddStatLine(lines, StatAbilityAndEquipment.CooldownReduction, weapon.cooldownReduction, false);
        AddStatLine(lines, StatAbilityAndEquipment.CriticalChance, weapon.incrCritRate, false);
        return lines;
    }

    /// <summary>
    /// A new equipment's stat lines: hit points, then pushback resistance, attack speed, movement
    /// speed and spell damage when it has them.
    /// </summary>
    public static List<LineInfoStatsData> GetMainStatsForLineInfo(ConfigEquipmentRecord equipment)
    {
        List<LineInfoStatsData> lines = new List<LineInfoStatsData>();
        AddStatLine(lines, StatAbilityAndEquipment.HitPoint, equipment.maxHP, true);
        AddStatLine(lines, StatAbilityAndEquipment.PushbackDistanceResist, equipment.resistPushBack, false);
        AddStatLine(lines, StatAbilityAndEquipment.AttackSpeed, equipment.incrAtkSpd, false);
        AddStatLine(lines, StatAbilityAndEquipment.MovementSpeed, equipment.bonusMovSpeed, false);
        AddStatLine(lines, StatAbilityAndEquipment.SpellDamage, equipment.incrSpellDmg, false);
        return lines;
    }

    /// <summary>
    /// The bonus stat lines of an item from its custom data ("item_bonus" JSON and
    /// "bonusAttrLevel"), and its rarity; no lines and Common without a bonus.
    /// </summary>
    public static List<LineInfoStatsData> GetBonusStatsForLineInfo(string itemId, Dictionary<string, string> customData, out AbilityRarity rarity)
    {
        List<LineInfoStatsData> lines = new List<LineInfoStatsData>();
        rarity = GetOpenChestItemRarity(customData);
        string bonus;
        int id;
        if (customData == null || !customData.TryGetValue("item_bonus", out bonus) || string.IsNullOrEmpty(bonus) || !int.TryParse(itemId, out id))
            return lines;
        string levelText;
        int level;
        if (!customData.TryGetValue("bonusAttrLevel", out levelText) || !int.TryParse(levelText, out level))
            level = 1;
        var attrs = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(bonus);
        BonusAttribute bonusAttribute = ADSharedUtils.GetBonusAttributes(id, attrs, level);
        foreach (KeyValuePair<string, float> item in ADSharedUtils.GetBonusAttributesValue_Dictionary(bonusAttribute))
        {
            lines.Add(new LineInfoStatsData(item.Key, item.Value.ToString(), item.Key, true));
        }
        return lines;
    }

    private static void AddStatLine(List<LineInfoStatsData> lines, string statId, float value, bool always)
    {
        if (always || value != 0)
            lines.Add(new LineInfoStatsData(statId, Math.Round(value, 3).ToString(), statId));
    }

    private static string Translate(string key, string fallback)
    {
        string text = LocalizationManager.GetTranslation(key);
        return string.IsNullOrEmpty(text) ? fallback : text;
    }
}
