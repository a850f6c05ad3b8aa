/*
 * One league rank row. DeserializeData parses its five JSON columns into NonSerialized fields and
 * must run before any rarity getter reads them. UpdateArenaInfo adds this rank's LeagueArenaInfo
 * to ConfigLeagueMatch's shared dictionary. The rarity getters map each of four rarities to the
 * matching parsed field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.Json;


[Serializable]
public class ConfigLeagueMatchRecord
{
    public int rank;
    public string rankName;
    public int tier;
    public string rankPointRange;
    public int demotionPoint;
    public int promotionPoint;
    public string chestReward;
    public string characterReward;
    public string dailyReward;
    public string weeklyReward;
    public int draftChestCard;
    public int seasonReset;
    public string featureUnlock;
    public string abilityCardUnlock;
    public string equipmentUnlock;
    public string
        equipmentTierDrop;
    public int expGain;
    public int victoryGold;
    public string firstMatchmaking;
    public string secondMatchmaking;
    public string thirdMatchmaking;
    public string iconRank;
    public string donateLimitPerRequest;
    public string requestDonateMaxCard;
    public string donateReward;
    public int dailyDonationLimit;

    /// <summary>
    /// Parsed forms of the daily, weekly and donation JSON columns. They stay null until
    /// DeserializeData runs, and Unity serialization skips them.
    /// </summary>
    [NonSerialized] public RewardDataDeserialize dailyRewardDataDeserialize = null;
    [NonSerialized] public RewardDataDeserialize weeklyRewardDataDeserialize = null;
    [NonSerialized] public DonationCardDeserialize donateLimitPerDeserialize = null;
    [NonSerialized] public DonationCardDeserialize requestDonateMaxCarDeserialize = null;
    [NonSerialized] public DonationRewardDeserialize donateRewardDeserialize = null;


    /// <summary>
    /// Overwrites all five parsed fields from their JSON columns on each call;
    /// ConfigLeagueMatch.RebuildIndex calls it once per record.
    /// </summary>
    public void DeserializeData()
    {
        dailyRewardDataDeserialize = JsonUtility.FromJson<RewardDataDeserialize>(dailyReward);
        weeklyRewardDataDeserialize = JsonUtility.FromJson<RewardDataDeserialize>(weeklyReward);
        donateLimitPerDeserialize = JsonUtility.FromJson<DonationCardDeserialize>(donateLimitPerRequest);
        requestDonateMaxCarDeserialize = JsonUtility.FromJson<DonationCardDeserialize>(requestDonateMaxCard);
        donateRewardDeserialize = JsonUtility.FromJson<DonationRewardDeserialize>(donateReward);

    }

    /// <summary>
    /// Creates the shared dictionary on first use and adds an entry only for a rank not yet
    /// present. The first record seen for a rank therefore wins, and a repeated call leaves that
    /// entry unchanged.
    /// </summary>
    public void UpdateArenaInfo()
    {
        if (ConfigLeagueMatch.ListArenaInfo == null)
        {
            ConfigLeagueMatch.ListArenaInfo = new Dictionary<int, LeagueArenaInfo>();
        }

        if (!ConfigLeagueMatch.ListArenaInfo.ContainsKey(rank))
        {
            //Caculate Range Rank point
            string rangeRankPoint = rankPointRange;
            // A range with exactly one dash is shown as its lower bound plus '+', e.g. '100-199'
            // becomes '100+'. Text with no dash, or with more than one, is kept unchanged.
            string[] rankPoint = rankPointRange.Split('-');
            if (rankPoint.Length == 2)
            {
                rangeRankPoint = rankPoint[0] + "+";
            }

            //Caculation Ability Unlock
            List<int> listAbilityUnlock = SGConfigManager.configAbilityUnlock.GetAbilitiesByRank(rank);

            ConfigLeagueMatch.ListArenaInfo[rank] = new LeagueArenaInfo()
            {
                rank = this.rank,
                rankName = this.rankName,
                rangeRankPoint = rangeRankPoint,
                equipmentTierUnlock = equipmentTierDrop,
                listAbilityUnlock = listAbilityUnlock,
            };
        }
    }
    /// <summary>
    /// The cast keeps the numeric value, so it relies on AbilityRarity and ItemRarity giving
    /// matching rarities the same numbers.
    /// </summary>
    public int GetDonateLimitPerRequestByRarity(AbilityRarity rarity)
    {
        return GetDonateLimitPerRequestByRarity((ItemRarity)rarity);
    }

    /// <summary>
    /// Returns the per-request limit for Common, Rare, Epic or Legendary, and 1 for any other
    /// value. The other rarity getters below follow the same pattern.
    /// </summary>
    public int GetDonateLimitPerRequestByRarity(ItemRarity rarity)
    {
        switch (rarity)
        {
            case ItemRarity.Common:
                return donateLimitPerDeserialize.common;
            case ItemRarity.Rare:
                return donateLimitPerDeserialize.rare;
            case ItemRarity.Epic:
                return donateLimitPerDeserialize.epic;
            case ItemRarity.Legendary:
                return donateLimitPerDeserialize.legendary;
            default:
                return 1;
        }
    }



    public int GetRewardMaxCardByRarity(AbilityRarity rarity)
    {
        return GetRewardMaxCardByRarity((ItemRarity)rarity);
    }

    public int GetRewardMaxCardByRarity(ItemRarity rarity)
    {
        switch (rarity)
        {
            case ItemRarity.Common:
                return requestDonateMaxCarDeserialize.common;
            case ItemRarity.Rare:
                return requestDonateMaxCarDeserialize.rare;
            case ItemRarity.Epic:
                return requestDonateMaxCarDeserialize.epic;
            case ItemRarity.Legendary:
                return requestDonateMaxCarDeserialize.legendary;

            default:
                return 1;
        }
    }


    public int GetDonationRewardExpByRarity(AbilityRarity rarity)
    {
        return GetDonationRewardExpByRarity((ItemRarity)rarity);
    }

    /// <summary>
    /// Reads the exp half of the parsed donateReward, and the gold variant below reads the gold
    /// half.
    /// </summary>
    public int GetDonationRewardExpByRarity(ItemRarity rarity)
    {
        switch (rarity)
        {
            case ItemRarity.Common:
                return donateRewardDeserialize.exp.common;
            case ItemRarity.Rare:
                return donateRewardDeserialize.exp.rare;
            case ItemRarity.Epic:
                return donateRewardDeserialize.exp.epic;
            case ItemRarity.Legendary:
                return donateRewardDeserialize.exp.legendary;

            default:
                return 1;
        }
    }

    public int GetDonationRewardGoldByRarity(AbilityRarity rarity)
    {
        return GetDonationRewardGoldByRarity((ItemRarity)rarity);
    }

    public int GetDonationRewardGoldByRarity(ItemRarity rarity)
    {
        switch (rarity)
        {
            case ItemRarity.Common:
                return donateRewardDeserialize.gold.common;
            case ItemRarity.Rare:
                return donateRewardDeserialize.gold.rare;
            case ItemRarity.Epic:
                return donateRewardDeserialize.gold.epic;
            case ItemRarity.Legendary:
                return donateRewardDeserialize.gold.legendary;
            default:
                return 1;
        }
    }
    /// <summary>
    /// Shape of the daily and weekly reward JSON; field names must match its keys.
    /// </summary>
    [Serializable]
    public class RewardDataDeserialize
    {
        public int gold;
        public int gem;
        public int material;
    }

    /// <summary>
    /// Per-rarity integers, used for the donation limits and for each half of the donation reward.
    /// </summary>
    [Serializable]
    public class DonationCardDeserialize
    {
        public int common;
        public int rare;
        public int epic;
        public int legendary;
    }

    [Serializable]
    public class DonationRewardDeserialize
    {
        public DonationCardDeserialize exp;
        public DonationCardDeserialize gold;
    }
}
