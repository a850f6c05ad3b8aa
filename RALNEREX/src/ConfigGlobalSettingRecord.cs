/*
 * Raw global settings row. bonusWinstreak is JSON text that ConfigGlobalSetting parses into
 * BonusWinStreakDeserialize entries.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigGlobalSettingRecord
{
    public int id;
    public int maxInventory;
    public int dailyLimitMatch;
    public int gemPriceChangeName;
    public int timeRequestDonationLimit;
    public string bonusWinstreak;
    public int limitAdsReduceTimeChest;
    public int limitAdsViewStreakChest;
    public int rewardSubscribeFB;
    public int rewardSubscribeYouTube;
    public int rewardSubscribeReddit;
    public int rewardSubscribeTwitter;
    public int rewardSubscribeDiscord;
}
