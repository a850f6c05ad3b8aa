/*
 * Reports gameplay, monetization, tutorial and account events to two analytics backends: Unity
 * Analytics through AnalyticsEvent and Firebase Analytics through FirebaseAnalytics.LogEvent. Most
 * public methods build the same key/value payload twice, once as a Dictionary for Unity and once
 * as a Parameter array for Firebase, and use an Event member's name as the event name; a few
 * methods report to only one backend. The loadout methods read the equipped character id from a
 * PlayerModel, keep the equipped entries for that character, and pack each one as a JSON string
 * into a fixed number of slots. The only shared state is InitializedVirtualCurrencyValue, which
 * gates the earn and spend currency events, so no other call order matters.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.Analytics;

public class ADAnalytic
{
    /// <summary>
    /// Gate for EarnVirtualCurrency and SpendVirtualCurrency: while it is false, both return before
    /// anything is sent. It starts false and nothing in this class assigns it, so a caller must set
    /// it to true first. Currency changes reported before that are dropped, not queued.
    /// </summary>
    public static bool InitializedVirtualCurrencyValue = false;

    /// <summary>
    /// Event names sent to both backends come from ToString() on these members, so each identifier
    /// is the name that reaches the dashboards. Renaming a member renames the event. This class
    /// uses only the names, never the numeric values.
    /// </summary>
    public enum Event
    {
        ability_equip,
        ability_upgrade,
        ability_use_in_match,
        ad_complete,
        ad_offer,
        ad_skip,
        ad_start,
        character_inventory_item_added,
        character_level_up,
        character_use_in_match,
        chat_msg_sent,
        chest_open_end,
        chest_open_start,
        daily_quest_activate,
        daily_quest_complete,
        earn_virtual_currency,
        equipment_enhance,
        equipment_level_upgrade,
        equipment_star_upgrade,
        equipment_use_in_match,
        first_interaction,
        iap_transaction,
        iap_transaction_start,
        in_app_purchase,
        item_acquired,
        item_spent,
        level_up,
        match_end,
        match_start,
        max_winning_streak,
        player_banned,
        player_changed_avatar,
        player_displayname_changed,
        player_inventory_item_added,
        player_linked_account,
        player_logged_in,
        player_unlinked_account,
        post_ad_action,
        push_notification_click,
        push_notification_enable,
        rank_up,
        rate_game_interaction,
        screen_visit,
        screen_view,
        social_share,
        spend_virtual_currency,
        store_item_click,
        store_opened,
        tutorial_complete,
        tutorial_skip,
        tutorial_start,
        tutorial_step,

        /// <summary>
        /// Logged by TutorialFinish as a custom event. It is separate from tutorial_complete, which
        /// TutorialComplete sends through Unity's built-in tutorial event.
        /// </summary>
        tutorial_finish,
        user_signup,
        tutorial_equipment_pick,
        tutorial_ability_pick

    }


    #region private
    /// <summary>
    /// Sends a custom event with no payload to Unity Analytics only. Any Firebase logging for the
    /// same event must be done by the caller.
    /// </summary>
    private static void AddCustomEvent(Event evt) 
    {
        AnalyticsEvent.Custom(evt.ToString());
    }
    /// <summary>
    /// Unity-only custom event whose dictionary keys become the parameter names exactly as written,
    /// casing included. That is why nearly every public method rebuilds the same payload as a
    /// Firebase Parameter array next to this call.
    /// </summary>
    private static void AddCustomEvent(Event evt, Dictionary<string, object> par)
    {
        AnalyticsEvent.Custom(evt.ToString(), par);
    }
    #endregion

    #region public

    /// <summary>
    /// Reports an ability being equipped on a character. The same three values go to both backends
    /// under identical keys, with the level sent as level_index.
    /// </summary>
    public static void AbilityEquipped(int itemId, int characterId, int level)
    {
        AddCustomEvent(Event.ability_equip, new Dictionary<string, object>()
        {
            {"ability_id",itemId },
            {"character_id",characterId },
            {"level_index",level }
        });

        // Firebase takes typed Parameter objects rather than a dictionary, so the payload is
        // rebuilt here. These keys must match the Unity dictionary above for the two backends to
        // line up.
        FirebaseAnalytics.LogEvent(Event.ability_equip.ToString(), new Parameter[]
        {
            new Parameter("ability_id",itemId),
            new Parameter("character_id", characterId),
            new Parameter("level_index",level)
        });
    }
    /// <summary>
    /// Reports an ability upgrade with its new level, the coin cost and the exp earned, all passed
    /// through unchanged to both backends.
    /// </summary>
    public static void AbilityUpgrade(int itemId, int level, int coin, int expEarn)
    {
        AddCustomEvent(Event.ability_upgrade, new Dictionary<string, object>()
        {
            { "ability_id",itemId},
            {"level_index",level },
            {"coin",coin },
            { "exp_earn",expEarn}
        });

        FirebaseAnalytics.LogEvent(Event.ability_upgrade.ToString(), new Parameter[]
        {
            new Parameter("ability_id",itemId),
            new Parameter("level_index", level),
            new Parameter("coin",coin),
            new Parameter("exp_earn",expEarn)
        });
    }
    /// <summary>
    /// Reports the abilities equipped on the player's current character as five fixed slots,
    /// ability1 to ability5. Each slot holds a JSON string with an id and a level, or an empty
    /// string. matchResult is sent as given; MatchStart passes an empty string.
    /// </summary>
    public static void AbilityUseInMatch(
                GameMode gameMode, 
                PlayerModel playerModel,
                string matchResult)
    {
        // Only AbilityEquipped entries whose idChar equals this character id are reported.
        int charId = playerModel.GetCharacterIdEquipped();
        // The five slots are prefilled with empty strings so each ability key always carries a
        // string value, never null, when the payloads are built below.
        string[] abilityEquip = new string[5]; 

        for (int i = 0; i < abilityEquip.Length; i++)
        {
            abilityEquip[i] = string.Empty;
        }

        // A null or empty AbilityEquipped list skips straight to logging with all five slots
        // empty.
        if (playerModel.AbilityEquipped != null && playerModel.AbilityEquipped.Count > 0)
        {
            List<GeneralItemEquipped> abilityList = playerModel.AbilityEquipped.FindAll(r => r.idChar == charId);
            if (abilityList != null && abilityList.Count > 0)
            {
                // Matching entries fill slots in list order. For example, two matches put JSON in
                // slots 0 and 1 and leave ability3 to ability5 empty.
                for (int i = 0; i < abilityList.Count; i++)
                {
                    // Only id and level are copied into the small record, so those are the only
                    // two fields that appear in the serialized string.
                    SimpleDataItemEquipped data = new SimpleDataItemEquipped
                    {
                        id = abilityList[i].id,
                        level = abilityList[i].level
                    };
                    // PlayFab's JsonWrapper turns the record into one JSON string per slot, which
                    // both backends store as plain text.
                    abilityEquip[i] = JsonWrapper.SerializeObject(data);
                }
            }
        }

        AddCustomEvent(Event.ability_use_in_match, new Dictionary<string, object>()
        {
            {"game_mode",gameMode.ToString() },
            { "ability1",abilityEquip[0]},
            { "ability2",abilityEquip[1]},
            { "ability3",abilityEquip[2]},
            { "ability4",abilityEquip[3]},
            { "ability5",abilityEquip[4]},
            { "match_result",matchResult}
        });

        // Sends the same seven values as the Unity payload, with the game mode given by its enum
        // name.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.ability_use_in_match.ToString(), new Parameter[]
        {
            new Parameter("game_mode",gameMode.ToString()),
            new Parameter("ability1", abilityEquip[0]),
            new Parameter("ability2",abilityEquip[1]),
            new Parameter("ability3",abilityEquip[2]),
            new Parameter("ability4",abilityEquip[3]),
            new Parameter("ability5",abilityEquip[4]),
            new Parameter("match_result",matchResult)
        });
    }
    /// <summary>
    /// Uses Unity's built-in ad-complete event, which takes the rewarded flag, network and
    /// placement directly. The defaults are the UnityAds network and a placement named
    /// rewardedVideo. Firebase gets the same three facts: the bool becomes 1 or 0, because
    /// Parameter has no bool constructor, and the network is sent as its enum name.
    /// </summary>
    public static void AdsComplete(bool rewarded, string placementId = "rewardedVideo", AdvertisingNetwork adNetwork = AdvertisingNetwork.UnityAds)
    {
        AnalyticsEvent.AdComplete(rewarded, adNetwork, placementId);

        FirebaseAnalytics.LogEvent(Event.ad_complete.ToString(), new Parameter[]
        {
            new Parameter("rewarded", rewarded ? 1 : 0),
            new Parameter("network", adNetwork.ToString()),
            new Parameter("placement_id", placementId)
        });
    }
    /// <summary>
    /// Same shape as AdsComplete, but reported through Unity's ad-offer event and under ad_offer in
    /// Firebase.
    /// </summary>
    public static void AdsOffer(bool rewarded, string placementId = "rewardedVideo", AdvertisingNetwork adNetwork = AdvertisingNetwork.UnityAds)
    {
        AnalyticsEvent.AdOffer(rewarded, adNetwork, placementId);

        FirebaseAnalytics.LogEvent(Event.ad_offer.ToString(), new Parameter[]
        {
            new Parameter("rewarded", rewarded ? 1 : 0),
            new Parameter("network", adNetwork.ToString()),
            new Parameter("placement_id", placementId)
        });
    }
    /// <summary>
    /// Same shape as AdsComplete, but reported through Unity's ad-skip event and under ad_skip in
    /// Firebase.
    /// </summary>
    public static void AdsSkip(bool rewarded, string placementId = "rewardedVideo", AdvertisingNetwork adNetwork = AdvertisingNetwork.UnityAds)
    {
        AnalyticsEvent.AdSkip(rewarded, adNetwork, placementId);

        FirebaseAnalytics.LogEvent(Event.ad_skip.ToString(), new Parameter[]
        {
            new Parameter("rewarded", rewarded ? 1 : 0),
            new Parameter("network", adNetwork.ToString()),
            new Parameter("placement_id", placementId)
        });
    }
    /// <summary>
    /// Same shape as AdsComplete, but reported through Unity's ad-start event and under ad_start in
    /// Firebase.
    /// </summary>
    public static void AdsStart(bool rewarded, string placementId = "rewardedVideo", AdvertisingNetwork adNetwork = AdvertisingNetwork.UnityAds)
    {
        AnalyticsEvent.AdStart(rewarded, adNetwork, placementId);

        FirebaseAnalytics.LogEvent(Event.ad_start.ToString(), new Parameter[]
        {
            new Parameter("rewarded", rewarded ? 1 : 0),
            new Parameter("network", adNetwork.ToString()),
            new Parameter("placement_id", placementId)
        });
    }
    /// <summary>
    /// Unity-only event. There is no Firebase call, so this item addition appears only in Unity
    /// Analytics.
    /// </summary>
    public static void CharacterInventoryItemAdded(int itemId, string itemName, int itemType, int level)
    {
        AddCustomEvent(Event.character_inventory_item_added, new Dictionary<string, object>()
        {
            {"item_id",itemId },
            { "item_name",itemName},
            { "item_type",itemType},
            { "level",level}
        });
    }
    /// <summary>
    /// Reports a character's new level under new_level_index, together with the character id, to
    /// both backends.
    /// </summary>
    public static void CharacterLevelUp(int newLevel, int characterId)
    {
        AddCustomEvent(Event.character_level_up, new Dictionary<string, object>()
        {
            {"new_level_index",newLevel },
            {"character_id",characterId }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.character_level_up.ToString(), new Parameter[]
        {
            new Parameter("new_level_index",newLevel),
            new Parameter("character_id",characterId)
        });
    }
    /// <summary>
    /// Uses the same slot scheme as AbilityUseInMatch, with three slots, character1 to character3.
    /// They are filled from CharacterEquipped entries whose idChar equals the equipped character
    /// id.
    /// </summary>
    public static void CharacterUseInMatch(
                    GameMode gameMode,
                    PlayerModel playerModel, 
                    string matchResult)
    {
        int charId = playerModel.GetCharacterIdEquipped();
        // Three slots, each prefilled with an empty string so unfilled slots still send a string.
        string[] charEquip = new string[3]; 

        for (int i = 0; i < charEquip.Length; i++)
        {
            charEquip[i] = string.Empty;
        }

        if (playerModel.CharacterEquipped != null && playerModel.CharacterEquipped.Count > 0)
        {
            List<GeneralItemEquipped> charList = playerModel.CharacterEquipped.FindAll(r => r.idChar == charId);
            if (charList != null && charList.Count > 0)
            {
                // For example, with one matching entry only character1 gets JSON, and character2
                // and character3 stay empty.
                for (int i = 0; i < charList.Count; i++)
                {
                    SimpleDataItemEquipped data = new SimpleDataItemEquipped
                    {
                        id = charList[i].id,
                        level = charList[i].level
                    };
                    charEquip[i] = JsonWrapper.SerializeObject(data);
                }
            }
        }

        AddCustomEvent(Event.character_use_in_match, new Dictionary<string, object>()
        {
            {"game_mode",gameMode.ToString() },
            { "character1",charEquip[0]},
            { "character2",charEquip[1]},
            { "character3",charEquip[2]},
            { "match_result",matchResult}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.character_use_in_match.ToString(), new Parameter[]
        {
            new Parameter("game_mode",gameMode.ToString()),
            new Parameter("character1",charEquip[0]),
            new Parameter("character2",charEquip[1]),
            new Parameter("character3",charEquip[2]),
            new Parameter("match_result",matchResult)
        });
    }
    /// <summary>
    /// Unity's built-in chat event takes no payload, and Firebase likewise receives a bare
    /// chat_msg_sent.
    /// </summary>
    public static void ChatMsgSent()
    {
        AnalyticsEvent.ChatMessageSent();

        FirebaseAnalytics.LogEvent(Event.chat_msg_sent.ToString());
    }
    /// <summary>
    /// Summarizes what a chest gave. Granted items are sorted by class into abilities, characters
    /// and equipment, and exp rewards into ability and character exp. Each list is then serialized
    /// into one JSON string and sent with the chest type and coin reward. A null or empty input
    /// list counts as no rewards of that kind.
    /// </summary>
    public static void ChestOpenEnd(string chestType, List<ItemGrantResponse> itemsReward,List< ItemRewardExp> itemsExp, int coinReward)
    {
        // Abilities from both input lists share this one list. A granted ability and an ability
        // exp reward therefore sit side by side, distinguished only by their quantity.
        List<SimpleAbilityReward> abilities = new List<SimpleAbilityReward>();
        List<SimpleDataItemEquipped> characters = new List<SimpleDataItemEquipped>();
        List<SimpleEquipmentReward> equipments = new List<SimpleEquipmentReward>();
        List<SimpleItemExpReward> characterExpRewards = new List<SimpleItemExpReward>();

        // itemClass decides the bucket. Classes other than the four listed cases are skipped and
        // never appear in the log.
        if(itemsReward != null && itemsReward.Count > 0)
        {
            for (int i = 0; i < itemsReward.Count; i++)
            {
                switch (itemsReward[i].itemClass)
                {
                    case "Ability":
                        // The id arrives as a string. int.Parse throws FormatException on
                        // non-numeric text, which aborts the whole event before anything is sent.
                        // The rarity is looked up by numeric id and cast to int for the payload.
                        int abilityRate = (int)ADSharedUtils.GetAbilityRateById(int.Parse(itemsReward[i].id));
                        // A granted ability is counted as a single unit.
                        abilities.Add(new SimpleAbilityReward() { id = int.Parse(itemsReward[i].id), rarity = abilityRate, quantity = 1 });
                        break;
                    case "Character":
                        // A granted character is always recorded at level 1.
                        characters.Add(new SimpleDataItemEquipped { id = int.Parse(itemsReward[i].id), level = 1 });
                        break;
                    // Equipment and Weapon share one branch. The tier lookup takes the string id,
                    // while the stored id is parsed to int.
                    case "Equipment":
                    case "Weapon":
                        int tier = ADSharedUtils.GetItemTierById(itemsReward[i].id);
                        equipments.Add(new SimpleEquipmentReward () { id = int.Parse(itemsReward[i].id), tier = tier});
                        break;

                    default:
                        break;
                }
            }
        }

        // Exp rewards carry only an item id, so the class is looked up from that id rather than
        // read from the entry.
        if(itemsExp != null && itemsExp.Count > 0)
        {
            for (int i = 0; i < itemsExp.Count; i++)
            {
                switch (ADSharedUtils.GetItemClassById(itemsExp[i].itemId)) 
                {
                    case "Ability":
                        int abilityRate = (int)ADSharedUtils.GetAbilityRateById(int.Parse(itemsExp[i].itemId));
                        // For exp rewards, quantity holds the exp amount. For example, expReward
                        // 40 on ability "7" adds an entry with id 7 and quantity 40 next to any
                        // granted ability with quantity 1.
                        abilities.Add(new SimpleAbilityReward() { id = int.Parse(itemsExp[i].itemId), rarity = abilityRate, quantity = itemsExp[i].expReward});
                        break;
                    case "Character":
                        // Character exp goes into its own list, apart from granted characters. Exp
                        // entries of any other class, equipment included, are ignored.
                        characterExpRewards.Add(new SimpleItemExpReward() { id = int.Parse(itemsExp[i].itemId), exp = itemsExp[i].expReward});
                        break;
                    
                    default:
                        break;
                }
            }
        }
       
        // An empty list becomes an empty string rather than a serialized empty array. For example,
        // a chest that gave only character "3" sends JSON in character_id_list, and the ability,
        // equipment and exp lists are each "".
        string abilitiesLog = abilities.Count > 0 ? JsonWrapper.SerializeObject(abilities) : string.Empty;
        string charactersLog = characters.Count > 0 ? JsonWrapper.SerializeObject(characters) : string.Empty;
        string equipmentsLog = equipments.Count > 0 ? JsonWrapper.SerializeObject(equipments) : string.Empty;
        string characterExpRewardsLog = characterExpRewards.Count > 0 ? JsonWrapper.SerializeObject(characterExpRewards) : string.Empty;

        AddCustomEvent(Event.chest_open_end, new Dictionary<string, object>()
        {
            {"chest_type",chestType },
            { "character_id_list",charactersLog},
            { "ability_id_list",abilitiesLog},
            { "equipment_id_list",equipmentsLog},
            { "character_exp_list", characterExpRewardsLog},
            {"coin",coinReward },
        });

        // Sends the same six keys as the Unity payload, with coin as the coinReward passed in.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.chest_open_end.ToString(), new Parameter[]
        {
            new Parameter("chest_type",chestType),
            new Parameter("character_id_list",charactersLog),
            new Parameter("ability_id_list",abilitiesLog),
            new Parameter("equipment_id_list",equipmentsLog),
            new Parameter("character_exp_list",characterExpRewardsLog),
            new Parameter("coin",coinReward),
        });
    }

    /// <summary>
    /// Reports the chest type when opening begins. ChestOpenEnd sends the same chest_type key when
    /// opening ends.
    /// </summary>
    public static void ChestOpenStart(string chestType)
    {
        AddCustomEvent(Event.chest_open_start, new Dictionary<string, object>()
        {
            {"chest_type" , chestType }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.chest_open_start.ToString(), new Parameter[]
        {
            new Parameter("chest_type",chestType)
        });
    }
    /// <summary>
    /// Reports the quest id as given under quest_id to both backends.
    /// </summary>
    public static void DailyQuestActivate(string questId)
    {
        AddCustomEvent(Event.daily_quest_activate, new Dictionary<string, object>()
        {
            { "quest_id",questId}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.daily_quest_activate.ToString(), new Parameter[]
        {
            new Parameter("quest_id",questId)
        });
    }
    /// <summary>
    /// Reports quest completion under the same quest_id key that DailyQuestActivate uses.
    /// </summary>
    public static void DailyQuestComplete(string questId)
    {
        AddCustomEvent(Event.daily_quest_complete, new Dictionary<string, object>()
        {
            {"quest_id",questId}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.daily_quest_complete.ToString(), new Parameter[]
        {
            new Parameter("quest_id",questId)
        });
    }
    /// <summary>
    /// Reports currency gained, but returns without sending anything until
    /// InitializedVirtualCurrencyValue is true. balanceChanged is sent as value exactly as passed,
    /// with no sign handling.
    /// </summary>
    public static void EarnVirtualCurrency(string currencyType, string currencyName, int balanceChanged)
    {
        if (!InitializedVirtualCurrencyValue)
            return;
        AddCustomEvent(Event.earn_virtual_currency, new Dictionary<string, object>()
        {
            { "currency_type",currencyType},
            { "currency_name",currencyName},
            {"value",balanceChanged }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.earn_virtual_currency.ToString(), new Parameter[]
        {
            new Parameter("currency_type",currencyType),
            new Parameter("currency_name",currencyName),
            new Parameter("value",balanceChanged)
        });
    }
    /// <summary>
    /// Reports an enhance step with both level and previous_level, so the size of the jump can be
    /// read from a single event. The coin and material amounts are sent as passed.
    /// </summary>
    public static void EquipmentEnhanceUpgrade(int equipmentId, int coin, int material,int level, int prevLevel)
    {
        AddCustomEvent(Event.equipment_enhance, new Dictionary<string, object>()
        {
            {"equipment_id",equipmentId },
            { "coin",coin},
            { "material",material},
            {"level",level },
            {"previous_level", prevLevel}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.equipment_enhance.ToString(), new Parameter[]
        {
            new Parameter("equipment_id",equipmentId),
            new Parameter("coin",coin),
            new Parameter("material",material),
            new Parameter("level",level),
            new Parameter("previous_level", prevLevel),
        });
    }
    /// <summary>
    /// Reports an equipment level upgrade with the id, coin cost and new level under level_index.
    /// </summary>
    public static void EquipmentLevelUpgrade(int equipmentId, int coin, int level)
    {
        AddCustomEvent(Event.equipment_level_upgrade, new Dictionary<string, object>()
        {
            {"equipment_id", equipmentId},
            {"Coin",coin },
            {"level_index",level }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.equipment_level_upgrade.ToString(), new Parameter[]
        {
            new Parameter("equipment_id",equipmentId),
            new Parameter("coin", coin),
            new Parameter("level_index",level)
        });
    }
    /// <summary>
    /// Reports an equipment star upgrade with the id, coin cost and new star count under
    /// star_index.
    /// </summary>
    public static void EquipmentStarUpgrade(int equipmentId, int coin, int star)
    {
        AddCustomEvent(Event.equipment_star_upgrade, new Dictionary<string, object>()
        {
            {"equipment_id",equipmentId },
            {"Coin",coin },
            {"star_index", star}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.equipment_star_upgrade.ToString(), new Parameter[]
        {
            new Parameter("equipment_id",equipmentId),
            new Parameter("Coin", coin),
            new Parameter("star_index",star)
        });
    }
    /// <summary>
    /// Six-slot version of the loadout report, equipment1 to equipment6, filled from ItemsEquipped
    /// entries whose idChar equals the equipped character id.
    /// </summary>
    public static void EquipmentUseInMatch(
                    GameMode gameMode,
                    PlayerModel playerModel, 
                    string matchResult)
    {
        int charId = playerModel.GetCharacterIdEquipped();
        // Six slots, prefilled below with empty strings so slots beyond the matches still send a
        // string.
        string[] itemsEquip = new string[6];
 
        for (int i = 0; i < itemsEquip.Length; i++)
        {
            itemsEquip[i] = string.Empty;
        }

        if (playerModel.ItemsEquipped != null && playerModel.ItemsEquipped.Count > 0)
        {
            List<GeneralItemEquipped> itemList = playerModel.ItemsEquipped.FindAll(r => r.idChar == charId);
            if (itemList != null && itemList.Count > 0)
            {
                // Entries fill slots in list order, starting at equipment1.
                for (int i = 0; i < itemList.Count; i++)
                {
                    SimpleDataItemEquipped data = new SimpleDataItemEquipped
                    {
                        id = itemList[i].id,
                        level = itemList[i].level
                    };
                    itemsEquip[i] = JsonWrapper.SerializeObject(data);
                }
            }
        }

        

        AddCustomEvent(Event.equipment_use_in_match, new Dictionary<string, object>()
        {
            {"game_mode",gameMode.ToString() },
            { "equipment1",itemsEquip[0]},
            { "equipment2",itemsEquip[1]},
            { "equipment3",itemsEquip[2]},
            { "equipment4",itemsEquip[3]},
            { "equipment5",itemsEquip[4]},
            { "equipment6",itemsEquip[5]},
            { "match_result",matchResult}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.equipment_use_in_match.ToString(), new Parameter[]
        {
            new Parameter("game_mode",gameMode.ToString()),
            new Parameter("equipment1",itemsEquip[0]),
            new Parameter("equipment2",itemsEquip[1]),
            new Parameter("equipment3",itemsEquip[2]),
            new Parameter("equipment4",itemsEquip[3]),
            new Parameter("equipment5",itemsEquip[4]),
            new Parameter("equipment6",itemsEquip[5]),
            new Parameter("match_result",matchResult)
        });
    }
    /// <summary>
    /// Unity's built-in first-interaction event takes the action id. The default empty string is
    /// sent to both backends as is.
    /// </summary>
    public static void FirstInteraction(string actionId = "")
    {
        AnalyticsEvent.FirstInteraction(actionId);

        FirebaseAnalytics.LogEvent(Event.first_interaction.ToString(), new Parameter[]
        {
            new Parameter("action_id",actionId)
        });
    }
    /// <summary>
    /// Unity's built-in IAP event gets null for its item-type argument and the account level
    /// converted to a string. The Firebase payload carries the context, price, item id and
    /// transaction id, but not the account level.
    /// </summary>
    public static void IAPPurchased(string transactionContext, float price, string itemId, int accountLevel, string transactionId = "")
    {
        AnalyticsEvent.IAPTransaction(transactionContext, price, itemId, null, accountLevel.ToString(), transactionId);

        FirebaseAnalytics.LogEvent(Event.iap_transaction.ToString(), new Parameter[]
        {
            new Parameter("transaction_context",transactionContext),
            new Parameter("price",price),
            new Parameter("item_id",itemId),
            new Parameter("transactionId",transactionId)
        });
    }
    /// <summary>
    /// Reports an item acquisition, with the acquisition type defaulting to Soft. Firebase stores
    /// that type under currency_type by its enum name, for example "Soft".
    /// </summary>
    public static void ItemAcquired(string transactionContext, float amount, string itemId, float balance, AcquisitionType acqType = AcquisitionType.Soft)
    {
        AnalyticsEvent.ItemAcquired(acqType, transactionContext, amount, itemId, balance);

        FirebaseAnalytics.LogEvent(Event.item_acquired.ToString(), new Parameter[]
        {
            new Parameter("currency_type",acqType.ToString()),
            new Parameter("transaction_context",transactionContext),
            new Parameter("amount",amount),
            new Parameter("item_id",itemId),
            new Parameter("balance",balance),
        });
    }
    /// <summary>
    /// Reports the start of a purchase under the iap_transaction_start event name, with the price
    /// as a float and the level as given.
    /// </summary>
    public static void TransactionStart(string context, float price, string itemId, int level)
    {
        AddCustomEvent(Event.iap_transaction_start, new Dictionary<string, object>()
        {
            {"transaction_context",context },
            {"price",price },
            { "item_id", itemId},
            {"level",level }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.iap_transaction_start.ToString(), new Parameter[]
        {
            new Parameter("transaction_context",context),
            new Parameter("price",price),
            new Parameter("item_id",itemId),
            new Parameter("level",level)
        });
    }
    /// <summary>
    /// Logs the generic level-up to both backends, then an extra bare milestone event for levels 2,
    /// 5, 10 and 20. For example, newLevel 5 gives level_up on both backends plus level_up_5 on
    /// both, four sends in all. newLevel 6 gives only the two level_up sends.
    /// </summary>
    public static void AccountLevelUp(int newLevel)
    {
        AnalyticsEvent.LevelUp(newLevel);

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.level_up.ToString(), new Parameter[]
        {
            new Parameter("new_level_index",newLevel)
        });

        // The milestone names are literal strings, not Event members, so they are not listed in
        // the enum.
        switch (newLevel)
        {
            case 2:
                AnalyticsEvent.Custom("level_up_2");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("level_up_2");
                break;
            case 5:
                AnalyticsEvent.Custom("level_up_5");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("level_up_5");
                break;
            case 10:
                AnalyticsEvent.Custom("level_up_10");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("level_up_10");
                break;
            case 20:
                AnalyticsEvent.Custom("level_up_20");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("level_up_20");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reports the match outcome with the result's enum name. The optional reward and rank values
    /// default to 0, so an omitted value is logged as 0 rather than left out.
    /// </summary>
    public static void MatchEnd(GameMode gameMode,
                PlayerModel playerModel, 
                GameController.ResultMatch result, 
                int matchDuration,
                int rankPoint = 0,
                int coinEarn = 0, 
                int expEarn = 0,
                int levelIndex = 0)
    {
        AddCustomEvent(Event.match_end, new Dictionary<string, object>()
        {
            {"game_mode",gameMode.ToString() },
            {"match_result",result.ToString() },
            {"skill_rating_earn",rankPoint },
            {"coin_earn",coinEarn },
            {"exp_earn",expEarn },
            { "match_duration",matchDuration},
            {"level_index",levelIndex }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.match_end.ToString(), new Parameter[]
        {
            new Parameter("game_mode",gameMode.ToString()),
            new Parameter("match_result",result.ToString()),
            new Parameter("skill_rating_earn",rankPoint),
            new Parameter("coin_earn",coinEarn),
            new Parameter("exp_earn",expEarn),
            new Parameter("match_duration",matchDuration),
            new Parameter("level_index",levelIndex)
        });
    }

    /// <summary>
    /// Logs match_start, then reports the ability, character and equipment loadouts in that order.
    /// Each loadout event gets an empty match_result because the outcome is not yet known.
    /// </summary>
    public static void MatchStart(GameMode gameMode, PlayerModel playerModel)
    {
        AddCustomEvent(Event.match_start, new Dictionary<string, object>
        {
            {"game_mode" , gameMode.ToString() }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.match_start.ToString(), new Parameter[]
        {
            new Parameter("game_mode", gameMode.ToString())
        });

        // Only these calls emit the loadout events in this class; MatchEnd does not send them.
        AbilityUseInMatch(gameMode, playerModel, string.Empty);
        CharacterUseInMatch(gameMode, playerModel, string.Empty);
        EquipmentUseInMatch(gameMode, playerModel, string.Empty);
    }
    /// <summary>
    /// Reports the winning streak value under winstreak to both backends.
    /// </summary>
    public static void MaxWinningStreak(int winstreak)
    {
        AddCustomEvent(Event.max_winning_streak, new Dictionary<string, object>()
        {
            {"winstreak",winstreak }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.max_winning_streak.ToString(), new Parameter[]
        {
            new Parameter("winstreak",winstreak)
        });
    }

    /// <summary>
    /// Unity-only event whose keys use capitalized names, unlike the snake_case keys elsewhere.
    /// permanentBan goes in as a bool, which the Unity dictionary accepts as is.
    /// </summary>
    public static void PlayerBanned(string banExpiration, int banId, string banReason, bool permanentBan)
    {
        AddCustomEvent(Event.player_banned, new Dictionary<string, object>()
        {
            {"Ban_Expiration",banExpiration },
            { "Ban_Id",banId},
            { "Ban_Reason",banReason},
            { "Permanent_Ban",permanentBan}
        });
    }
    /// <summary>
    /// Unity-only event carrying the new and previous image URLs as given.
    /// </summary>
    public static void PlayerChangedAvatar(string imageUrl, string previousImageUrl)
    {
        AddCustomEvent(Event.player_changed_avatar, new Dictionary<string, object>()
        {
            {"ImageUrl",imageUrl },
            { "Previous_Image_Url",previousImageUrl}
        });
    }
    /// <summary>
    /// Unity-only event carrying the new and previous display names.
    /// </summary>
    public static void PlayerDisplayNameChanged(string displayName, string previousName)
    {
        AddCustomEvent(Event.player_displayname_changed, new Dictionary<string, object>()
        {
            {"Display_Name",displayName },
             {"Previous_Display_Name",previousName }
        });
    }
    /// <summary>
    /// Unity-only event carrying the catalog version, the numeric item id and the instance id.
    /// </summary>
    public static void PlayerInventoryItemAdded(string catalogVersion,int itemId, string instanceId)
    {
        AddCustomEvent(Event.player_inventory_item_added, new Dictionary<string, object>()
        {
            { "Catalog_Version",catalogVersion},
            {"Item_Id",itemId },
            {"Instance_Id",instanceId }
        });
    }
    /// <summary>
    /// Unity-only event. The email, origination and user name values are placed in the payload
    /// exactly as passed.
    /// </summary>
    public static void PlayerLinkedAccount(string email, string origination, string originationUserId, string userName)
    {
        AddCustomEvent(Event.player_linked_account, new Dictionary<string, object>()
        {
            { "Email",email},
            { "Origination",origination},
            {"OriginationUserId", originationUserId},
            {"Username", userName }
        });
    }
    /// <summary>
    /// Unity-only event carrying the location, platform and platform user id as given.
    /// </summary>
    public static void PlayerLoggedIn(string location, string platform, string platformUserId)
    {
        AddCustomEvent(Event.player_logged_in, new Dictionary<string, object>()
        {
            { "Location",location},
            {"Platform",platform },
            {"PlatformUserId",platformUserId }
        });
    }
    /// <summary>
    /// Unity-only event carrying the origination and origination user id, the same keys
    /// PlayerLinkedAccount uses.
    /// </summary>
    public static void PlayerUnlinkedAccount(string origination, string originationUserId)
    {
        AddCustomEvent(Event.player_unlinked_account, new Dictionary<string, object>()
        {
            { "Origination",origination},
            { "OriginationUserId", originationUserId}
        });
    }
    /// <summary>
    /// Logs the generic rank_up to both backends, then a milestone event for rank ids 1 to 25 in
    /// steps of three.
    /// </summary>
    public static void PlayerRankUp(int rankId, string rankName)
    {
        AddCustomEvent(Event.rank_up, new Dictionary<string, object>()
        {
            { "rank_id",rankId},
            { "rank_name",rankName}
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.rank_up.ToString(), new Parameter[]
        {
            new Parameter("rank_id", rankId),
            new Parameter("rank_name", rankName),
        });

        // For example, rankId 7 also sends rank_up_gold_1 to both backends, while rankId 8 matches
        // no case and sends only the generic event.
        switch (rankId)
        {
            case 1:
                AnalyticsEvent.Custom("rank_up_bronze_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_bronze_1");
                break;
            case 4:
                AnalyticsEvent.Custom("rank_up_silver_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_silver_1");

                break;
            case 7:
                AnalyticsEvent.Custom("rank_up_gold_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_gold_1");
                break;
            case 10:
                AnalyticsEvent.Custom("rank_up_platinum_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_platinum_1");
                break;
            case 13:
                AnalyticsEvent.Custom("rank_up_diamond_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_diamond_1");
                break;
            case 16:
                AnalyticsEvent.Custom("rank_up_master_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_master_1");
                break;
            case 19:
                AnalyticsEvent.Custom("rank_up_challenger_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_challenger_1");
                break;
            case 22:
                AnalyticsEvent.Custom("rank_up_champion_1");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_champion_1");
                break;
            // The last listed milestone, whose name has no numeric suffix.
            case 25:
                AnalyticsEvent.Custom("rank_up_legend");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("rank_up_legend");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reports the chosen rating option under rate_options to both backends.
    /// </summary>
    public static void RateGameInteraction(string rateOption)
    {
        AddCustomEvent(Event.rate_game_interaction, new Dictionary<string, object>()
        {
            {"rate_options",rateOption }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.rate_game_interaction.ToString(), new Parameter[]
        {
            new Parameter("rate_options",rateOption)
        });
    }
    /// <summary>
    /// Enum overload: Unity's built-in screen-visit event takes the enum, and Firebase receives its
    /// name under scene_Name.
    /// </summary>
    public static void ScreenVisit(ScreenName sceneName)
    {
        AnalyticsEvent.ScreenVisit(sceneName);

        FirebaseAnalytics.LogEvent(Event.screen_visit.ToString(), new Parameter[]
        {
            new Parameter("scene_Name",sceneName.ToString())
        });
    }
    /// <summary>
    /// String overload. It uses the same Firebase key as the enum overload, so both overloads land
    /// in one screen_visit stream.
    /// </summary>
    public static void ScreenVisit(string screenName)
    {
        AnalyticsEvent.ScreenVisit(screenName);

        FirebaseAnalytics.LogEvent(Event.screen_visit.ToString(), new Parameter[]
        {
            new Parameter("scene_Name", screenName.ToString())
        });
    }
    /// <summary>
    /// Firebase only. It sets the current screen through SetCurrentScreen rather than logging a
    /// custom event, so Unity receives nothing from this call.
    /// </summary>
    public static void ScreenView(string callerClassName, string screenName) {
        FirebaseAnalytics.SetCurrentScreen(callerClassName, screenName);
    }
    
    /// <summary>
    /// Unity's built-in share event takes the share type enum. Firebase gets its name and the
    /// network string.
    /// </summary>
    public static void SocialShare(ShareType shareType, string socialNetwork)
    {
        AnalyticsEvent.SocialShare(shareType, socialNetwork);

        FirebaseAnalytics.LogEvent(Event.social_share.ToString(), new Parameter[]
        {
            new Parameter("share_type",shareType.ToString()),
            new Parameter("social_network",socialNetwork)
        });
    }
    /// <summary>
    /// Reports currency spent and the item it went on. Like EarnVirtualCurrency, it sends nothing
    /// while InitializedVirtualCurrencyValue is false.
    /// </summary>
    public static void SpendVirtualCurrency(string context, string itemId, string itemName, string currencyType, string currencyName, int balanceChanged)
    {
        if (!InitializedVirtualCurrencyValue)
            return;

        AddCustomEvent(Event.spend_virtual_currency, new Dictionary<string, object>()
        {
            { "context",context},
            {"item_id",itemId },
            {"item_name",itemName },
            { "currency_type",currencyType},
            { "currency_name",currencyName},
            {"value",balanceChanged }
        });

        Firebase.Analytics.FirebaseAnalytics.LogEvent(Event.spend_virtual_currency.ToString(), new Parameter[]
        {
            new Parameter("context",context),
            new Parameter("item_id",itemId),
            new Parameter("item_name",itemName),
            new Parameter("currency_type",currencyType),
            new Parameter("currency_name",currencyName),
            new Parameter("value",balanceChanged)
        });
    }
    /// <summary>
    /// Unity's built-in store-click event, mirrored to Firebase with the store type name under
    /// type.
    /// </summary>
    public static void StoreItemClicked(StoreType storeType, string itemId, string itemName)
    {
        AnalyticsEvent.StoreItemClick(storeType, itemId, itemName);

        FirebaseAnalytics.LogEvent(Event.store_item_click.ToString(), new Parameter[]
        {
            new Parameter("type",storeType.ToString()),
            new Parameter("item_id",itemId),
            new Parameter("item_name",itemName)
        });
    }
    /// <summary>
    /// Overload with an extra string, sent to Unity as a custom parameter and to Firebase under the
    /// same store_opened key.
    /// </summary>
    public static void StoreOpened(StoreType storeType, string storeString)
    {
        AnalyticsEvent.StoreOpened(storeType, new Dictionary<string, object>()
        {
            {"store_opened",storeString }
        });

        FirebaseAnalytics.LogEvent(Event.store_opened.ToString(), new Parameter[]
        {
            new Parameter("type",storeType.ToString()),
            new Parameter("store_opened",storeString)
        });
    }
    /// <summary>
    /// Overload without the extra string; Firebase receives only the store type.
    /// </summary>
    public static void StoreOpened(StoreType storeType)
    {
        AnalyticsEvent.StoreOpened(storeType);

        FirebaseAnalytics.LogEvent(Event.store_opened.ToString(), new Parameter[]
        {
            new Parameter("type",storeType.ToString())
        });
    }
    /// <summary>
    /// Unity gets the custom event with an empty payload, and Firebase gets a bare tutorial_finish.
    /// </summary>
    public static void TutorialFinish()
    {
        AddCustomEvent(Event.tutorial_finish, new Dictionary<string, object>());

        FirebaseAnalytics.LogEvent(Event.tutorial_finish.ToString());
    }
    /// <summary>
    /// Unity's built-in tutorial-complete event carries the tutorial id. The Firebase event is sent
    /// with no parameters.
    /// </summary>
    public static void TutorialComplete(string tutorialId)
    {
        AnalyticsEvent.TutorialComplete(tutorialId);

        FirebaseAnalytics.LogEvent(Event.tutorial_complete.ToString());
    }
    /// <summary>
    /// Unity custom event and Firebase event both carry the tutorial id and the step at which the
    /// tutorial was skipped.
    /// </summary>
    public static void TutorialSkip(string tutorialId, int stepIndex)
    {
        AddCustomEvent(Event.tutorial_skip, new Dictionary<string, object>()
        {
            {"tutorial_id",tutorialId },
            { "step_index",stepIndex}
        });

        FirebaseAnalytics.LogEvent(Event.tutorial_skip.ToString(), new Parameter[]
        {
            new Parameter("tutorial_id",tutorialId),
            new Parameter("step_index",stepIndex)
        });
    }
    /// <summary>
    /// Unity's built-in tutorial-start event, mirrored to Firebase with the id under tutorial_id.
    /// </summary>
    public static void TutorialStart(string tutorialId)
    {
        AnalyticsEvent.TutorialStart(tutorialId);

        FirebaseAnalytics.LogEvent(Event.tutorial_start.ToString(), new Parameter[]
        {
            new Parameter("tutorial_id",tutorialId)
        });
    }
    /// <summary>
    /// Unity's built-in tutorial-step call takes the step index before the tutorial id. Firebase
    /// receives both under named keys.
    /// </summary>
    public static void TutorialStep(string tutorialId, int stepIndex)
    {
        AnalyticsEvent.TutorialStep(stepIndex, tutorialId.ToString());

        FirebaseAnalytics.LogEvent(Event.tutorial_step.ToString(), new Parameter[]
       {
            new Parameter("step_index",stepIndex),
            new Parameter("tutorial_id", tutorialId)
       });
    }
    /// <summary>
    /// Sends the picked item id under equipment1, the same key the loadout report uses for its
    /// first slot.
    /// </summary>
    public static void TutorialEquimentPick(int itemID)
    {

        AddCustomEvent(Event.tutorial_equipment_pick, new Dictionary<string, object>()
        {
            {"equipment1",itemID}
        });

        FirebaseAnalytics.LogEvent(Event.tutorial_equipment_pick.ToString(), new Parameter[]
        {
            new Parameter("equipment1",itemID)
        });
    }

    /// <summary>
    /// Sends the four picked ability ids as raw integers under ability1 to ability4. These are the
    /// same keys AbilityUseInMatch uses, where they hold JSON strings instead.
    /// </summary>
    public static void TutorialAbilityPick(int abilityID1, int abilityID2, int abilityID3, int abilityID4)
    {

        AddCustomEvent(Event.tutorial_ability_pick, new Dictionary<string, object>()
        {
            {"ability1",abilityID1},
            {"ability2",abilityID2},
            {"ability3",abilityID3},
            {"ability4",abilityID4}
        });

        FirebaseAnalytics.LogEvent(Event.tutorial_ability_pick.ToString(), new Parameter[]
        {
            new Parameter("ability1",abilityID1) ,
            new Parameter("ability2",abilityID2),
            new Parameter("ability3",abilityID3),
            new Parameter("ability4",abilityID4)
        });
    }

    /// <summary>
    /// Unity's built-in signup event takes the authorization network, which Firebase receives under
    /// authorization_network.
    /// </summary>
    public static void UserSignup(string authorizationNetwork)
    {
        AnalyticsEvent.UserSignup(authorizationNetwork);

        FirebaseAnalytics.LogEvent(Event.user_signup.ToString(), new Parameter[]
        {
            new Parameter("authorization_network",authorizationNetwork)
        });
    }
    #endregion
}
