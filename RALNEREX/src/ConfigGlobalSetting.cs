/*
 * Global settings table whose first row is copied into static fields when the index is rebuilt.
 * Other code then reads these values directly, with no lookup. Until RebuildIndex runs, the
 * statics keep their default values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.Json;


public class ConfigGlobalSetting : SGConfigDataTable<ConfigGlobalSettingRecord>
{
    public static int maxInventory;
    public static int dailyLimitMatch;
    public static int gemPriceChangeName;
    public static int timeRequestDonationLimit;
    public static int limitAdsReduceTimeChest;
    public static int limitAdsViewStreakChest;
    public static List<BonusWinStreakDeserialize> listBonusWinstreak;
    public static int rewardSubscribeFB;
    public static int rewardSubscribeYouTube;
    public static int rewardSubscribeReddit;
    public static int rewardSubscribeTwitter;
    public static int rewardSubscribeDiscord;

    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        // Only the first record is read, so the table needs at least one row; any later rows are
        // indexed but not copied.
        maxInventory = Records[0].maxInventory;
        dailyLimitMatch = Records[0].dailyLimitMatch;
        gemPriceChangeName = Records[0].gemPriceChangeName;
        timeRequestDonationLimit = Records[0].timeRequestDonationLimit;
        limitAdsReduceTimeChest = Records[0].limitAdsReduceTimeChest;
        limitAdsViewStreakChest = Records[0].limitAdsViewStreakChest;
        rewardSubscribeFB = Records[0].rewardSubscribeFB;
        rewardSubscribeYouTube = Records[0].rewardSubscribeYouTube;
        rewardSubscribeReddit = Records[0].rewardSubscribeReddit;
        rewardSubscribeTwitter = Records[0].rewardSubscribeTwitter;
        rewardSubscribeDiscord = Records[0].rewardSubscribeDiscord;
        // The bonusWinstreak column holds a JSON array, so PlayFab's JsonWrapper parses it into a
        // list; JsonUtility cannot read a top-level array.
        listBonusWinstreak = JsonWrapper.DeserializeObject<List<BonusWinStreakDeserialize>>(Records[0].bonusWinstreak);
    }

    /// <summary>
    /// Shape of one winstreak bonus entry in that array; field names must match its JSON keys.
    /// </summary>
    [Serializable]
    public class BonusWinStreakDeserialize
    {
        public int requiredWinstreak;
        public float bonusRankPoint;
        public int bonusMaterial;
        public float bonusGold;
    }
}
