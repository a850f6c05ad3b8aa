using System;
using System.Collections.Generic;

/// <summary>
/// The read-only user data "COMMON" (JSON): win streaks (cws, cwsm), name changes (ccn), shop
/// offers, chest slots, shield, clan membership, opponents lists, free chest (tfc) and donate
/// request (tda) times, location, subscriptions, and the profile statistics (charactersStat,
/// abilitiesStat, tc characters owned, ta abilities owned).
/// </summary>
[Serializable]
public class UserCommonData
{
    [Serializable]
    public class ShieldInfo
    {
        public int idx;
        public string t;
    }

    public int cws;
    public int cwsm;
    public int ccn;
    public PFDailyDeal dailyDeal;
    public List<PFUserSpecialOffer> specialOffer;
    public List<PFUserTierPack> tierPack;
    public List<int> levelPackBought;
    public List<PFChestInfo> chestSlots;
    public ShieldInfo shield;
    public PFClanMemberInfo clanMemberInfo;
    public PFListOpponent opponents;
    public PFListOpponent opponentsManual;
    public string tfc;
    public string tda;
    public string country;
    public string continent;
    public int subFB;
    public int subYouTube;
    public int subReddit;
    public int subTwitter;
    public int subDiscord;
    public List<PFCharacterStatistic> charactersStat;
    public List<PFAbilityStatistic> abilitiesStat;
    public int tc;
    public int ta;
}
