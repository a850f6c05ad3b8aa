/*
 * Holds the local player's own account state, fills it from a PlayFab combined-info payload, and
 * answers the game's questions about offers, PvP opponent lists, gift boxes and daily limits.
 * GetPlayerCombinedInfo is the main entry point: it copies currencies and statistics into
 * Property, loads the inventory, and only then matches equipped gear, abilities and characters
 * against that inventory, so the inventory must be filled first. UpdateCommonData unpacks the
 * COMMON read-only JSON into offer, pack, shield, opponent and subscription fields and starts the
 * matching countdowns in GlobalTimer. The offer lookups combine those stored lists with
 * ADDataManager catalog items and SGConfigManager tables, checking expiry against
 * GlobalTimer.timeServer.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class PlayerMeModel : PlayerModel
{
    /// <summary>
    /// Backing field for UserAccountInfo. Loading replaces it with the payload's AccountInfo even
    /// when that is null, in which case the getter creates an empty instance.
    /// </summary>
    protected UserAccountInfo userAccountInfo;

    public UserAccountInfo UserAccountInfo
    {
        get
        {
            if (userAccountInfo == null)
                userAccountInfo = new UserAccountInfo();
            return userAccountInfo;
        }
    }

    /// <summary>
    /// Backing field for Property. ClearAllData swaps in a fresh instance rather than clearing this
    /// one.
    /// </summary>
    protected PlayerProperty property;

    public PlayerProperty Property
    {
        get
        {
            if (property == null)
                property = new PlayerProperty();
            return property;
        }
    }

    /// <summary>
    /// Progress through the current level as a fraction from 0 to 1, or 0 when the level has no
    /// config record. Above level 1 it measures experience gained since the previous level's
    /// cumulative threshold: at level 3, with cumXP 100 for level 2, cumXP 250 for level 3 and Exp
    /// 175, the result is (175 - 100) / (250 - 100) = 0.5. At level 1 it is Exp / cumXP, so Exp 30
    /// against cumXP 100 gives 0.3.
    /// </summary>
    public float GetCurrentExpPercent
    {
        get
        {
            float current_exp_percent = 0;
            ConfigAccountLevelRecord _level = SGConfigManager.configAccountLevel.GetConfigByLevel(Level);
            if (_level != null)
            {
                if (Level > 1)
                {
                    ConfigAccountLevelRecord preLevel = SGConfigManager.configAccountLevel.GetConfigByLevel(Level - 1);
                    // This branch rounds to three decimals, while the level 1 branch rounds to
                    // two.
                    current_exp_percent = (float)Math.Round((double)(float)(Property.Exp - preLevel.cumXP) / (float)(_level.cumXP - preLevel.cumXP), 3);
                }
                else
                {
                    current_exp_percent = (float)Math.Round((double)(float)Property.Exp / (float)_level.cumXP, 2);
                }
                // The clamp keeps the bar in range when Exp has run past this level's threshold or
                // sits below the previous one, so a raw 1.2 becomes 1.
                current_exp_percent = Mathf.Clamp01(current_exp_percent);
            }
            return current_exp_percent;
        }
    }

    protected PlayerInventory inventory;

    public PlayerInventory Inventory
    {
        get
        {
            if (inventory == null)
                inventory = new PlayerInventory();
            return inventory;
        }
    }

    protected Dictionary<int, PlayerCharacter> listCharacter;
    public Dictionary<int, PlayerCharacter> Characters
    {
        get
        {
            if(listCharacter == null)
            {
                listCharacter = new Dictionary<int, PlayerCharacter>();
            }
            return listCharacter;
        }
    }

    /// <summary>
    /// Comes from the COMMON data's chestSlots and stays null until UpdateCommonData runs.
    /// </summary>
    public List<PFChestInfo> listChestSlots;
    /// <summary>
    /// Filled from the Inbox user-data entry during load, and written back to the server by
    /// RemoveInboxById.
    /// </summary>
    public PFInbox inbox;

    #region GiftBox
    /// <summary>
    /// HasGiftbox counts these together with the inventory's daily and weekly rewards. ClearAllData
    /// empties the dictionary.
    /// </summary>
    public Dictionary<string, PFGiftbox> giftboxes = new Dictionary<string, PFGiftbox>();
    public Action OnClaimedGiftbox;
    #endregion

    #region BattlePass
    public BattlePassQuest BattlePassQuest = new BattlePassQuest();
    #endregion

    #region Notification
    public bool IsShowBattleLogNoti = false;
    #endregion

    #region Tower
    /// <summary>
    /// Set from the shield entry of the COMMON data and reset to 0 by ClearAllData.
    /// </summary>
    public int idxReduceShield = 0;
    #endregion

    #region CommonData
    /// <summary>
    /// UpdateCommonData replaces these offer fields wholesale, and they stay null until COMMON data
    /// arrives. While a list is null, the getters below return null.
    /// </summary>
    public PFDailyDeal dailyDeal = null;
    public List<PFUserTierPack> tierPacks = null;
    public List<PFUserSpecialOffer> specialOffers = null;
    /// <summary>
    /// Read through LevelPackBought, which creates an empty list when the COMMON data held none.
    /// </summary>
    private List<int> levelPackBought = null;

    public Action<int> OnRewardTierPackSuccess;
    public Action<string> OnRewardSpecialOfferSuccess;
    public Action<int> OnRewardLevelPackSuccess;

    /// <summary>
    /// Returns the first tier pack, in list order, that is not marked b == 1 and whose end time t
    /// is still ahead of GlobalTimer.timeServer. A positive result from
    /// Utils.GetTimeSpanByTotalSeconds is treated as time remaining. As a side effect, it calls
    /// GlobalTimer.SetTimeTierPackCountdown for the pack it returns, so even a check such as
    /// HasAnyItemOffer touches that timer. Returns null when the list is null or empty, or holds no
    /// live pack.
    /// </summary>
    public PFUserTierPack GetAvaiableTierPack()
    {
        if (tierPacks == null || tierPacks.Count <= 0)
            return null;
        for (int i = 0; i < tierPacks.Count; i++)
        {
            // Only entries with b equal to 1 are skipped; any other value of b is treated as
            // available.
            if (tierPacks[i].b == 1)
                continue;
            int total_time = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, tierPacks[i].t);
            if (total_time > 0)
            {
                GlobalTimer.SetTimeTierPackCountdown(tierPacks[i].t);
                return tierPacks[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only at the first special offer entry. It returns that offer's catalog item only when
    /// all of these hold: the end time is still ahead, the item exists in
    /// ADDataManager.catalogItems with CustomData, the CustomData JSON parses to reward data whose
    /// isLocked is not 1, and the product id has a config record. Any failed check gives null.
    /// </summary>
    public PlayFab.ClientModels.CatalogItem GetFirstSpecialOffer()
    {
        if ((specialOffers == null) || (specialOffers.Count <= 0) || string.IsNullOrEmpty(specialOffers[0].t))
            return null;
        DateTime expireTime = GlobalTimer.timeServer;
        // If the text does not parse, TryParse sets expireTime to DateTime.MinValue, so an
        // unparsable end time counts as expired.
        DateTime.TryParse(specialOffers[0].t, out expireTime);
        int total_time = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, expireTime);
        if (total_time <= 0)
            return null;
        var catalogItem = ADDataManager.catalogItems.Find(r => r.ItemId.Equals(specialOffers[0].id));
        if (catalogItem == null || catalogItem.CustomData == null)
            return null;
        PFSpecialOfferRewardData rewardData = PlayFab.Json.JsonWrapper.DeserializeObject<PFSpecialOfferRewardData>(catalogItem.CustomData); 
        if (rewardData == null || rewardData.isLocked == 1)
            return null;
        if (SGConfigManager.configSpecialOfferProduct.GetConfigByProductId(rewardData.productId) == null)
            return null;
        return catalogItem;
    }

    /// <summary>
    /// Runs the same checks as GetFirstSpecialOffer, but for the stored entry whose id equals
    /// offerId, and looks up the catalog item by that same id. Here the catalog lookup happens
    /// before the expiry test.
    /// </summary>
    public PlayFab.ClientModels.CatalogItem GetAvaiableSpecialOfferById(string offerId)
    {
        if ((specialOffers == null) || (specialOffers.Count <= 0))
            return null;
        var offer = specialOffers.Find(r => r.id.Equals(offerId));
        if (offer == null)
            return null;
        var catalogItem = ADDataManager.catalogItems.Find(r => r.ItemId.Equals(offerId));
        if (catalogItem == null || catalogItem.CustomData == null)
            return null;
        DateTime expireTime = GlobalTimer.timeServer;
        DateTime.TryParse(offer.t, out expireTime);
        int total_time = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, expireTime);
        if (total_time <= 0)
            return null;
        PFSpecialOfferRewardData rewardData = PlayFab.Json.JsonWrapper.DeserializeObject<PFSpecialOfferRewardData>(catalogItem.CustomData);
        if (rewardData == null || rewardData.isLocked == 1)
            return null;
        if (SGConfigManager.configSpecialOfferProduct.GetConfigByProductId(rewardData.productId) == null)
            return null;
        return catalogItem;
    }

    /// <summary>
    /// Collects every live, unlocked, configured special offer, mapping its catalog item to the
    /// remaining time from Utils.GetTimeSpanByTotalSeconds. Returns null when no offers are stored,
    /// but an empty dictionary when every offer fails a check, so callers must handle both. Two
    /// entries naming the same catalog item produce one key, and the later entry's time wins.
    /// </summary>
    public Dictionary<PlayFab.ClientModels.CatalogItem, int> GetAvaiableSpecialOffers()
    {
        if ((specialOffers == null) || (specialOffers.Count <= 0))
            return null;
        Dictionary<PlayFab.ClientModels.CatalogItem, int> ret = new Dictionary<CatalogItem, int>();
        for (int i = 0; i < specialOffers.Count; i++)
        {
            var catalogItem = ADDataManager.catalogItems.Find(r => r.ItemId.Equals(specialOffers[i].id));
            if (catalogItem == null || catalogItem.CustomData == null)
                continue;
            DateTime expireTime = GlobalTimer.timeServer;
            DateTime.TryParse(specialOffers[i].t, out expireTime);
            int total_time = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, expireTime);
            if (total_time <= 0)
                continue;
            PFSpecialOfferRewardData rewardData = PlayFab.Json.JsonWrapper.DeserializeObject<PFSpecialOfferRewardData>(catalogItem.CustomData);
            if (rewardData == null || rewardData.isLocked == 1)
                continue;
            if (SGConfigManager.configSpecialOfferProduct.GetConfigByProductId(rewardData.productId) == null)
                continue;
            ret[catalogItem] = total_time;
        }
        return ret;
    }

    public List<int> LevelPackBought
    {
        get
        {
            if (levelPackBought == null)
                levelPackBought = new List<int>();
            return levelPackBought;
        }
    }

   

    /// <summary>
    /// Returns the first level pack config for the current Level whose id is not in
    /// LevelPackBought, in the order the config table returns them. Returns null when every pack is
    /// bought or the level has none.
    /// </summary>
    public ConfigLevelPackRecord GetAvaiableLevelPack()
    {
        var _configs = SGConfigManager.configLevelPack.GetListConfigsByLevel(Level);
        for (int i = 0; i < _configs.Count; i++)
        {
            if (LevelPackBought.Contains(_configs[i].id))
                continue;
            return _configs[i];
        }
        return null;
    }
    #endregion

    #region BattleLog
    public PFBattleLogCollection attackLogs = new PFBattleLogCollection();
    public PFBattleLogCollection defenseLogs = new PFBattleLogCollection();
    #endregion

    #region GameModeTower
    public PFPVEInfo pveInfo = new PFPVEInfo();
    #endregion

    #region GameModePVP
    /// <summary>
    /// Opponent lists and details for the auto and manual 1v1 modes. The lists are replaced from
    /// the COMMON data and are null until then, which the checks below treat as no progress.
    /// </summary>
    public PFListOpponent opponents = null;
    public Dictionary<string, OpponentDataDetail> opponentDataDetails;

    public PFListOpponent opponentsManual = null;
    public Dictionary<string, OpponentDataDetail> opponentManualDataDetails;

    /// <summary>
    /// True once the mode's list index idx reaches 9. A null list, or any mode other than the two
    /// 1v1 modes, gives false. The same threshold of 9 is used by CanClaimRewardAfterFinishedList.
    /// </summary>
    public bool EndListOpponent(GameMode gameMode)
    {
        switch(gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                if(opponents != null && opponents.idx >= 9)
                {
                    return true;
                }
                break;
            case GameMode.VS_1_1_MANUAL:
                if (opponentsManual != null && opponentsManual.idx >= 9)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Requires both a finished list (idx 9 or more) and at least 3 wins. For example, idx 9 with
    /// totalWin 2 gives false, and idx 9 with totalWin 3 gives true.
    /// </summary>
    public bool CanClaimRewardAfterFinishedList(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                if (opponents != null && opponents.idx >= 9 && opponents.totalWin >= 3)
                {
                    return true;
                }
                break;
            case GameMode.VS_1_1_MANUAL:
                if (opponentsManual != null && opponentsManual.idx >= 9 && opponentsManual.totalWin >= 3)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Like CanClaimRewardAfterFinishedList but without the idx test, so 3 wins are enough even
    /// mid-list: idx 4 with totalWin 3 gives true.
    /// </summary>
    public bool CanClaimRewardAndSkipMatch(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                if (opponents != null && opponents.totalWin >= 3)
                {
                    return true;
                }
                break;
            case GameMode.VS_1_1_MANUAL:
                if (opponentsManual != null && opponentsManual.totalWin >= 3)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    #endregion

    #region Ads
    /// <summary>
    /// Both counters are loaded from the Ads_ReduceTimeChest and Ads_ViewStreakChest statistics and
    /// compared with their limits in CanViewAdsReduceTimeChest.
    /// </summary>
    public int AdsCountReduceTimeChest { get; set; }
    public int AdsCountViewStreakChest { get; set; }
    #endregion

    /// <summary>
    /// Filled from the subFB through subDiscord fields of the COMMON data.
    /// </summary>
    public int subscribeFB { get; set; }
    public int subscribeYoutube { get; set; }
    public int subscribeReddit { get; set; }
    public int subscribeTwitter { get; set; }
    public int subscribeDiscord { get; set; }

    /// <summary>
    /// Passes the identifiers to the base constructor and assigns the same fields again, then sets
    /// isPlayerMe so this instance is marked as the local player.
    /// </summary>
    public PlayerMeModel(string playFabId, string nickname = "", string fbId = "", string deviceId = "")
        : base(playFabId, nickname, fbId, deviceId)
    {
        this.playFabId = playFabId;
        this.nickName = nickname;
        this.fbId = fbId;
        this.deviceId = deviceId;
        this.isPlayerMe = true;
    }

    /// <summary>
    /// Fills the model from a combined-info payload in a fixed order. Account info and profile come
    /// first, then currencies, statistics and the inventory. COMMON data follows, and after that
    /// the equipped gear, abilities and characters are matched against the already-filled
    /// inventory. Battle logs, battle pass, tutorial step, tower key recharge and inbox come last.
    /// Most missing keys leave the matching fields unchanged, but a missing CharacterEquipped key
    /// adds a default character instead.
    /// </summary>
    public void GetPlayerCombinedInfo(GetPlayerCombinedInfoResultPayload payload)
    {
        userAccountInfo = payload.AccountInfo;

        if(payload.PlayerProfile != null)
        {
            // A null LastLogin falls back to the current UTC time, and the time-since-login clock
            // starts from the same value.
            GlobalTimer.lastLogin = payload.PlayerProfile.LastLogin ?? DateTime.UtcNow;
            GlobalTimer.curTimeSinceLogin = GlobalTimer.lastLogin;
            Debug.Log("DisplayName = " + payload.PlayerProfile.DisplayName);
            if(payload.PlayerProfile.Locations != null && payload.PlayerProfile.Locations.Count > 0)
            {
                // Only the first location is used, and a null code falls back to US and NA. A
                // non-empty country or continent in the COMMON data, read later in this method,
                // overrides these.
                country = payload.PlayerProfile.Locations[0].CountryCode ?? CountryCode.US;
                continent = payload.PlayerProfile.Locations[0].ContinentCode ?? ContinentCode.NA;
            }
        }

        //VirtualCurrency
        if (payload.UserVirtualCurrency.ContainsKey("GO"))
        {
            // Each currency is copied only when its code is present, so an absent code keeps the
            // previous value.
            Property.Gold = payload.UserVirtualCurrency["GO"];
        }
        if (payload.UserVirtualCurrency.ContainsKey("GE"))
        {
            Property.Gem = payload.UserVirtualCurrency["GE"];
        }
        if (payload.UserVirtualCurrency.ContainsKey("M1"))
        {
            property.Material1 = payload.UserVirtualCurrency["M1"];
        }
        if (payload.UserVirtualCurrency.ContainsKey("TK"))
        {
            property.TowerKey = payload.UserVirtualCurrency["TK"];
        }
        ADAnalytic.InitializedVirtualCurrencyValue = true;
        //PlayerStatistics
        foreach (var eachStatistic in payload.PlayerStatistics)
        {
            // Statistics with any other name are ignored. Note that level, rank, rankPoint and
            // donation go to fields outside Property.
            switch (eachStatistic.StatisticName)
            {
                case "exp":
                    Property.Exp = eachStatistic.Value;
                    break;
                case "battleStar":
                    Property.BattleStar = eachStatistic.Value;
                    break;
                case "win":
                    Property.Win = eachStatistic.Value;
                    break;
                case "MatchPlayed":
                    Property.MatchPlayed = eachStatistic.Value;
                    break;
                case "towerLevel":
                    Property.TowerLevel = eachStatistic.Value;
                    break;
                case "level":
                    Level = eachStatistic.Value;
                    break;
                case "rank":
                    Rank = eachStatistic.Value;
                    break;
                case "rankPoint":
                    RankPoint = eachStatistic.Value;
                    break;
                case "donation":
                    Donation = eachStatistic.Value;
                    break;
                case "Ads_ReduceTimeChest":
                    AdsCountReduceTimeChest = eachStatistic.Value;
                    break;
                case "Ads_ViewStreakChest":
                    AdsCountViewStreakChest = eachStatistic.Value;
                    break;
            }
        }

        //UserInventory
        for (int i = 0; i < payload.UserInventory.Count; i++)
        {
            ItemInstance itData = payload.UserInventory[i];
            // Items without an ItemClass are not added to the inventory.
            if (itData.ItemClass != null)
            {
                Inventory.AddItem(itData);
            }
        }

        //UserData
        if (payload.UserReadOnlyData.ContainsKey("COMMON"))
        {
            // The COMMON entry holds the offer, pack, shield, opponent and subscription data that
            // UpdateCommonData unpacks.
            string commonData = payload.UserReadOnlyData["COMMON"].Value;
            UpdateCommonData(commonData);
        }

        //Item Equipped
        if (payload.UserReadOnlyData.ContainsKey("ItemEquipped"))
        {
            string json_equippeds = payload.UserReadOnlyData["ItemEquipped"].Value;
            if (!string.IsNullOrEmpty(json_equippeds))
            {
                // This uses Unity's JsonUtility, whereas the COMMON data, battle logs and inbox go
                // through PlayFab's JsonWrapper.
                PFGearEquippedCollection gearEquippedCollection = JsonUtility.FromJson<PFGearEquippedCollection>(json_equippeds);
                if (gearEquippedCollection != null)
                {
                    for (int i = 0; i < gearEquippedCollection.Items.Length; i++)
                    {
                        PFGearEquipped gearEquipped = gearEquippedCollection.Items[i];
                        // An equipped entry whose instanceId is not in the inventory is logged and
                        // skipped rather than added.
                        if (Inventory.listItems.ContainsKey(gearEquipped.instanceId))
                        {
                            // The level, star, bonus level and, when non-empty, the bonus
                            // attribute are copied as strings into the custom data of the equipped
                            // entry.
                            Dictionary<string, string> customData = new Dictionary<string, string>();
                            customData.Add("item_level", Inventory.listItems[gearEquipped.instanceId].Level.ToString());
                            customData.Add("item_star", Inventory.listItems[gearEquipped.instanceId].Star.ToString());
                            if (!string.IsNullOrEmpty(Inventory.listItems[gearEquipped.instanceId].BonusAttr))
                            {
                                customData.Add("item_bonus", Inventory.listItems[gearEquipped.instanceId].BonusAttr);
                            }
                            customData.Add("bonusAttrLevel", Inventory.listItems[gearEquipped.instanceId].BonusAttrLevel.ToString());
                            ItemsEquipped.Add(new GeneralItemEquipped()
                            {
                                id = Inventory.listItems[gearEquipped.instanceId].IDItem,
                                instanceId = gearEquipped.instanceId,
                                idChar = gearEquipped.idChar,
                                itemClass = Inventory.listItems[gearEquipped.instanceId].ClassItem,
                                level = Inventory.listItems[gearEquipped.instanceId].Level,
                                customData = customData
                            });

                            // The inventory item is marked as well, so the item and the equipped
                            // list agree.
                            Inventory.listItems[gearEquipped.instanceId].IsEquip = true;
                        }
                        else
                        {
                            Debug.LogErrorFormat("InstanceId {0} not exists in inventory", gearEquipped.instanceId);
                        }
                    }
                }
            }
        }

        //Abilities equipped
        if (payload.UserReadOnlyData.ContainsKey("AbilityEquipped"))
        {
            string json_Abilitys = payload.UserReadOnlyData["AbilityEquipped"].Value;
            if (!string.IsNullOrEmpty(json_Abilitys))
            {
                PFAbilityEquippedCollection abilityEquippedCollection = JsonUtility.FromJson<PFAbilityEquippedCollection>(json_Abilitys);
                if (abilityEquippedCollection != null)
                {
                    for (int i = 0; i < abilityEquippedCollection.Abilities.Length; i++)
                    {
                        PFAbilityEquipped abilityEquipped = abilityEquippedCollection.Abilities[i];
                        // Abilities are matched by id rather than by instance id, and their
                        // equipped entries carry no custom data.
                        if (Inventory.listAbility.ContainsKey(abilityEquipped.id))
                        {
                            AbilityEquipped.Add(new GeneralItemEquipped()
                            {
                                id = abilityEquipped.id,
                                idChar = abilityEquipped.idChar,
                                itemClass = "Ability",
                                level = Inventory.listAbility[abilityEquipped.id].Level
                            });
                            Inventory.listAbility[abilityEquipped.id].IsEquip = true;
                        }
                        else
                        {
                            Debug.LogErrorFormat("AbilityID {0} not exists in inventory", abilityEquipped.id);
                        }
                    }
                }
            }
        }
        //Characters equipped
        if (payload.UserReadOnlyData.ContainsKey("CharacterEquipped"))
        {
            string json_Characters = payload.UserReadOnlyData["CharacterEquipped"].Value;
            if (!string.IsNullOrEmpty(json_Characters))
            {
                PFCharacterEquippedCollection characterEquippedCollection = JsonUtility.FromJson<PFCharacterEquippedCollection>(json_Characters);
                if (characterEquippedCollection != null)
                {
                    for (int i = 0; i < characterEquippedCollection.Characters.Length; i++)
                    {
                        PFCharacterEquipped characterEquipped = characterEquippedCollection.Characters[i];
                        // Characters are found by a linear search of the inventory list by id.
                        var characterInventory = Inventory.listCharacters.Find(r => { return r.id == characterEquipped.id; });
                        if (characterInventory != null)
                        {
                            CharacterEquipped.Add(new GeneralItemEquipped()
                            {
                                id = characterEquipped.id,
                                itemClass = "Character",
                                level = characterInventory.level
                            });
                            characterInventory.isEquipped = true;
                        }
                        else
                        {
                            Debug.LogErrorFormat("CharacterID {0} not exists in inventory", characterEquipped.id);
                        }
                    }

                    // If none of the listed characters matched the inventory, AddDefaultCharacter
                    // supplies one so this branch does not end with an empty equipped list.
                    if (CharacterEquipped.Count <= 0)
                    {
                        Debug.LogError("Cannot find any character equipped in PlayerData -> Add Default Character now");
                        AddDefaultCharacter();
                    }
                }

            }
            else
            {
                // An empty CharacterEquipped value also falls back to a default character, and so
                // does a missing key in the else branch below.
                Debug.LogError("Json Equip Character Invalid -> Add Default Character now");
                AddDefaultCharacter();
            }
        }
        else
        {
            AddDefaultCharacter();
        }

        //BattleLog
        if (payload.UserReadOnlyData.ContainsKey("AttackLog"))
        {
            // The deserialized log replaces the collection created at field initialization.
            // Without the key, the previous collection stays.
            attackLogs = JsonWrapper.DeserializeObject<PFBattleLogCollection>(payload.UserReadOnlyData["AttackLog"].Value);
        }
        if (payload.UserReadOnlyData.ContainsKey("DefenseLog"))
        {
            defenseLogs = JsonWrapper.DeserializeObject<PFBattleLogCollection>(payload.UserReadOnlyData["DefenseLog"].Value);
        }
        //BattlePass
        if (payload.UserReadOnlyData.ContainsKey("BattlePassQuest"))
        {
            string jsonDataBattlePass = payload.UserReadOnlyData["BattlePassQuest"].Value;
            // The whole battle pass object is replaced by the deserialized one.
            this.BattlePassQuest = JsonWrapper.DeserializeObject<BattlePassQuest>(jsonDataBattlePass);
        }

        //Tutorial
        bool isAccountCreatedBeforeTutorial = false;
        if(payload.AccountInfo != null)
        {
            // Accounts created before GameConst.GAME_PAST_TIME skip the tutorial by jumping to the
            // last step, while newer accounts read their stored step. A null AccountInfo leaves
            // the tutorial step untouched.
            long accountCreatedTicks = payload.AccountInfo.Created.Ticks;
            long gamePublishTicks = GameConst.GAME_PAST_TIME.Ticks;
            isAccountCreatedBeforeTutorial = accountCreatedTicks < gamePublishTicks;

            if(isAccountCreatedBeforeTutorial)
            {
                //Account created before Tutorial -> skip Tutorial
                Debug.Log("Account Created Before Tutorial");
                SGPlayersManager.PlayerMe.property.TutorialStep = GameConst.MAX_STEP_TUTORIAL;
            }
            else if(payload.UserData != null && payload.UserData.ContainsKey("Tutorial_Step"))
            {
                // int.Parse throws a FormatException if the stored value is not an integer.
                SGPlayersManager.PlayerMe.property.TutorialStep = int.Parse(payload.UserData["Tutorial_Step"].Value);
                Debug.Log("Load Tutorial Step Succcess: " + SGPlayersManager.PlayerMe.property.TutorialStep);
            }
        }

        //Tower
        if(payload.UserVirtualCurrencyRechargeTimes != null && payload.UserVirtualCurrencyRechargeTimes.ContainsKey("TK"))
        {
            // Tower keys use the TK currency's recharge time and maximum, stored on pveInfo.
            VirtualCurrencyRechargeTime recharge_time = payload.UserVirtualCurrencyRechargeTimes["TK"];
            if (recharge_time != null)
            {
                pveInfo.timeRechargeTK = recharge_time.RechargeTime;
                pveInfo.rechargeMaxTK = recharge_time.RechargeMax;
            }
        }

        //Inbox
        if (payload.UserData.ContainsKey("Inbox"))
        {
            // The inbox is replaced only when the stored JSON is non-empty. RemoveInboxById writes
            // this same key back.
            string json = payload.UserData["Inbox"].Value;
            if (!string.IsNullOrEmpty(json))
            {
                SGPlayersManager.PlayerMe.inbox = JsonWrapper.DeserializeObject<PFInbox>(json);
            }
        }
    }

    /// <summary>
    /// Unpacks the COMMON JSON string into property counters, offer lists, shield, clan info,
    /// opponent lists, countdowns, location and subscription flags. An empty string, or JSON that
    /// deserializes to null, changes nothing. The method is public and can run again with fresh
    /// data; each call replaces the lists rather than merging them.
    /// </summary>
    public void UpdateCommonData(string commonData)
    {
        if (!string.IsNullOrEmpty(commonData))
        {
            var userCommonData = JsonWrapper.DeserializeObject<UserCommonData>(commonData);
            if (userCommonData != null)
            {
                Property.WinStreak = userCommonData.cws;
                Property.WinStreakManual = userCommonData.cwsm;
                Property.CountChangedName = userCommonData.ccn;
                dailyDeal = userCommonData.dailyDeal;
                specialOffers = userCommonData.specialOffer;
                tierPacks = userCommonData.tierPack;
                // This may set levelPackBought to null, in which case LevelPackBought supplies an
                // empty list.
                levelPackBought = userCommonData.levelPackBought;
                listChestSlots = userCommonData.chestSlots;

                // Without a shield entry, idxReduceShield and the shield countdown keep their
                // earlier values.
                if (userCommonData.shield != null)
                {
                    idxReduceShield = userCommonData.shield.idx;
                    GlobalTimer.SetTimeShieldCountdown(userCommonData.shield.t);
                }

                // Only one offer countdown is started: the first special offer's end time when any
                // special offer exists, otherwise the first available tier pack's.
                bool specialOfferCountdown = false;
                if ((specialOffers != null) && (specialOffers.Count > 0))
                {
                    DateTime expireTime = GameConst.GAME_PAST_TIME;
                    DateTime.TryParse(specialOffers[0].t, out expireTime);
                    GlobalTimer.SetTimeSpecialOfferCountdown(specialOffers[0].t);
                    specialOfferCountdown = true;
                }
                if(!specialOfferCountdown)
                {
                    var tierPack = GetAvaiableTierPack();
                    if (tierPack != null)
                    {
                        DateTime expireTime = GameConst.GAME_PAST_TIME;
                        DateTime.TryParse(tierPack.t, out expireTime);
                        GlobalTimer.SetTimeTierPackCountdown(tierPack.t);
                    }
                }

                this.memberMeInfo = userCommonData.clanMemberInfo;

                this.opponents = userCommonData.opponents;
                if(opponents != null)
                {
                    GlobalTimer.SetTimeRefreshListOpponentCountdown(opponents.timeRefresh);
                    if(opponents.countRevenges == null)
                    {
                        // Creates an empty list with room for nine entries, so later code never
                        // meets a null revenge list.
                        opponents.countRevenges = new List<int>(9);
                    }
                }
                
                this.opponentsManual = userCommonData.opponentsManual;
                if (opponentsManual != null)
                {
                    GlobalTimer.SetTimeRefreshListOpponentManualCountdown(opponentsManual.timeRefresh);
                    if (opponentsManual.countRevenges == null)
                    {
                        opponentsManual.countRevenges = new List<int>(9);
                    }
                }

                // Each of these two countdowns is set only when its string is non-empty; otherwise
                // the timer is left untouched.
                if (!string.IsNullOrEmpty(userCommonData.tfc)) //time free chest
                {
                    GlobalTimer.SetTimeGetFreeChestCountdown(userCommonData.tfc);
                }
                if(!string.IsNullOrEmpty(userCommonData.tda))
                {
                    GlobalTimer.SetTimeRequestDonateCountdown(userCommonData.tda);
                }

                if(!string.IsNullOrEmpty(userCommonData.country))
                {
                    // This overrides the country read from the PlayFab profile.
                    country = Utils.EnumParse<CountryCode>(userCommonData.country);
                }

                if(!string.IsNullOrEmpty(userCommonData.continent))
                {
                    continent = Utils.EnumParse<ContinentCode>(userCommonData.continent);
                }

                subscribeFB = userCommonData.subFB;
                subscribeYoutube = userCommonData.subYouTube;
                subscribeReddit = userCommonData.subReddit;
                subscribeTwitter = userCommonData.subTwitter;
                subscribeDiscord = userCommonData.subDiscord;
            }
        }
    }

    /// <summary>
    /// Adds one entry to CharacterEquipped: the first character in the inventory with its level, or
    /// GameConst.DEFAULT_CHARACTER_ID at level 1 when the inventory has no characters. It does not
    /// check whether CharacterEquipped already holds entries.
    /// </summary>
    public void AddDefaultCharacter()
    {
        Debug.LogWarning("Add Default Character ne");
        if (Inventory.listCharacters.Count > 0)
        {
            //Add first char of inventory as default equipped char
            PlayerCharacter playerChar = Inventory.listCharacters[0];
            CharacterEquipped.Add(new GeneralItemEquipped()
            {
                id = playerChar.id,
                itemClass = "Character",
                level = playerChar.level
            });
        }
        else
        {
            //No char in inventory -> add char no define -> not equip char
            CharacterEquipped.Add(new GeneralItemEquipped()
            {
                id = GameConst.DEFAULT_CHARACTER_ID,
                itemClass = "Character",
                level = 1
            });
        }
    }

    /// <summary>
    /// Resets per-player state: a fresh Property, a cleared inventory, cleared equipped lists and
    /// gift boxes, and a null inbox, daily deal, clan info and battle logs. Offer lists, tier
    /// packs, opponents, battle pass, PvE info and subscription flags keep their values. attackLogs
    /// and defenseLogs become null here rather than empty collections, so code reading them
    /// afterwards must handle null.
    /// </summary>
    public void ClearAllData()
    {
        property = new PlayerProperty();
        Inventory.Clear();
        ItemsEquipped.Clear();
        AbilityEquipped.Clear();
        CharacterEquipped.Clear();
        giftboxes.Clear();
        inbox = null;
        dailyDeal = null;
        memberMeInfo = null;
        attackLogs = defenseLogs = null;
        idxReduceShield = 0;
    }

    /// <summary>
    /// True when there is at least one gift box, daily reward or weekly reward. Null collections
    /// count as empty.
    /// </summary>
    public bool HasGiftbox()
    {
        if ((giftboxes != null && giftboxes.Count > 0) || (Inventory.dailyRewards != null && Inventory.dailyRewards.Count > 0) || (Inventory.weeklyRewards != null && Inventory.weeklyRewards.Count > 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks, in order, the first special offer, a tier pack and a level pack. GetAvaiableTierPack
    /// is only reached when no special offer is live, so its countdown side effect happens only in
    /// that case.
    /// </summary>
    public bool HasAnyItemOffer()
    {
        var catalogItem = GetFirstSpecialOffer();
        if (catalogItem != null)
            return true;
        var tierPack = GetAvaiableTierPack();
        if (tierPack != null)
            return true;
        if (GetAvaiableLevelPack() != null)
            return true;
        return false;
    }

    /// <summary>
    /// True once today's battle reward count reaches ConfigGlobalSetting.dailyLimitMatch, for
    /// example 10 of 10.
    /// </summary>
    public bool HasReachedDailyLimitReward()
    {
        if(Property.CountDailyBattleReward >= ConfigGlobalSetting.dailyLimitMatch)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The limit comes from the league config for the current Rank. When that rank has no record,
    /// the limit is treated as not reached.
    /// </summary>
    public bool HasReachedDailyLimitDonation()
    {
        ConfigLeagueMatchRecord configLeagueMatch = SGConfigManager.configLeagueMatch.GetConfigByRank(Rank);
        if(configLeagueMatch != null)
        {
            return Donation >= configLeagueMatch.dailyDonationLimit;
        }
        return false;
    }

    /// <summary>
    /// Removes the first inbox entry with the given id locally, then writes the whole remaining
    /// inbox as JSON to the Inbox user-data key that GetPlayerCombinedInfo reads. The local removal
    /// stands even if the server call fails, since the failure is only logged. An unknown id does
    /// nothing and sends no request.
    /// </summary>
    public void RemoveInboxById(int _id)
    {
        PFInboxDetail item = inbox.listInboxes.Find(r => r.id == _id);
        if (item != null)
        {
            inbox.listInboxes.Remove(item);

            string json = JsonWrapper.SerializeObject(inbox);
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["Inbox"] = json;
            var request = new UpdateUserDataRequest { Data = d };
            PlayFabClientAPI.UpdateUserData(request, res =>
            {
                Debug.Log("success");
            }, err =>
            {
                Debug.LogError(err.GenerateErrorReport());
            });

        }
    }

    /// <summary>
    /// Both ad counters must be below their own limits, so reaching either one blocks the ad. For
    /// example, 3 of 3 streak views with 0 reduce-time views still gives false.
    /// </summary>
    public bool CanViewAdsReduceTimeChest()
    {
        return AdsCountReduceTimeChest < ConfigGlobalSetting.limitAdsReduceTimeChest && AdsCountViewStreakChest < ConfigGlobalSetting.limitAdsViewStreakChest;
    }
}
