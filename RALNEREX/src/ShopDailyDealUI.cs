/*
 * Fills the shop's daily and featured deal slots from a server reply and keeps their refresh
 * countdowns on screen. Awake attaches two GlobalTimer handlers. They store the seconds left in
 * refreshDailyTimeout and refreshFeaturedTimeout, update the labels, and call RequestGetDailyDeal
 * once a countdown reaches zero or less. RequestGetDailyDeal hides every slot, sends
 * GetDailyDealRequest and, on a completed OK reply, passes the deal list to InitDailyDealItem and
 * stores the new timeouts. InitDailyDealItem reuses the existing child objects of dailyContent and
 * featuredContent as slots. It sets price, icon, frame and reward details for each entry and shows
 * each slot it finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RALNEREX.UnityNetwork;
using I2.Loc;

public class ShopDailyDealUI : MonoBehaviour {

    public GameObject featuredContent;
    public GameObject dailyContent;

    public Text lbTimeRefreshFeatured;
    public Text lbTimeRefreshDaily;

    /// <summary>
    /// Seconds until the daily and featured deals refresh, as last reported by GlobalTimer or the
    /// server reply. Both start at 0, so the first OnEnable always sends a request.
    /// </summary>
    int refreshDailyTimeout;
    int refreshFeaturedTimeout;

    void Awake() {
        // These handlers are attached in Awake and removed only in OnDestroy. They keep running
        // while the object is disabled, so a countdown reaching zero can trigger a refresh request
        // while the shop is hidden.
        GlobalTimer.timeRefreshDailyDealChanged += OnTimeRefreshDailyDealChanged;
        GlobalTimer.timeRefreshFeaturedChanged += OnTimeRefreshFeaturedChanged;
    }

    void OnEnable() {
        // A refresh is needed if either countdown has run out. With both still positive, the slots
        // built earlier are shown as they are.
        if (refreshDailyTimeout <= 0 || refreshFeaturedTimeout <= 0) {
            RequestGetDailyDeal();
        }
        ADAnalytic.StoreOpened(UnityEngine.Analytics.StoreType.Soft, "daily_deal");
    }

    private void OnDestroy() {
        GlobalTimer.timeRefreshDailyDealChanged -= OnTimeRefreshDailyDealChanged;
        GlobalTimer.timeRefreshFeaturedChanged -= OnTimeRefreshFeaturedChanged;
    }

    /// <summary>
    /// Every slot is hidden before the request goes out, and only a completed reply with
    /// ErrorCode.OK fills them again. On any other outcome the slots stay hidden and the stored
    /// timeouts keep their old values.
    /// </summary>
    private void RequestGetDailyDeal() {
        SGGameObjectUtils.SetActiveAllChild(featuredContent, false);
        SGGameObjectUtils.SetActiveAllChild(dailyContent, false);
        ManualSingletonMono<SGUNet>.Instance.Request(new GetDailyDealRequest(), (GetDailyDealResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    // res.dailyDeal may be null; InitDailyDealItem then falls back to the player's
                    // cached deal.
                    InitDailyDealItem(res.dailyDeal);
                    refreshDailyTimeout = res.timeDailyRefresh;
                    refreshFeaturedTimeout = res.timeFeaturedRefresh;
                }
            }
        });
    }

    /// <summary>
    /// Receives the seconds left on the daily countdown. A value of zero or less is stored,
    /// triggers a new request and leaves the label showing "--". The formatted text is written
    /// first and then overwritten in that case.
    /// </summary>
    void OnTimeRefreshDailyDealChanged(int tSecond) {
        refreshDailyTimeout = tSecond;
        if (refreshDailyTimeout <= 0) {
            RequestGetDailyDeal();
        }

        lbTimeRefreshDaily.text = string.Format("{0}: {1}", ScriptLocalization.SHOP_END_IN, Utils.GetStringTimeByTotalSeconds(tSecond));

        if (tSecond <= 0) {
            lbTimeRefreshDaily.text = "--";
        }
    }

    /// <summary>
    /// Same steps as the daily handler, applied to the featured countdown and its label.
    /// </summary>
    void OnTimeRefreshFeaturedChanged(int tSecond) {
        refreshFeaturedTimeout = tSecond;
        if (refreshFeaturedTimeout <= 0) {
            RequestGetDailyDeal();
        }

        lbTimeRefreshFeatured.text = string.Format("{0}: {1}", ScriptLocalization.SHOP_END_IN, Utils.GetStringTimeByTotalSeconds(tSecond));

        if (tSecond <= 0) {
            lbTimeRefreshFeatured.text = "--";
        }
    }

    /// <summary>
    /// Walks the deal entries in list order and configures one slot per entry. Slots are reused
    /// objects, so any field a branch does not set keeps its value from the previous fill; this is
    /// why notAvaiableGO is reset for every entry.
    /// </summary>
    void InitDailyDealItem(PFDailyDeal data) {
        // A null argument falls back to SGPlayersManager.PlayerMe.dailyDeal. If that is null too,
        // both containers are hidden and nothing is built.
        if (data == null) {
            data = SGPlayersManager.PlayerMe.dailyDeal;
            if (data == null) {
                Debug.LogError("Daily Deal NULL. WTF???");
                SGGameObjectUtils.SetActiveAllChild(featuredContent, false);
                SGGameObjectUtils.SetActiveAllChild(dailyContent, false);
                return;
            }
        }

        for (int i = 0; i < data.list.Count; ++i) {
            PFDailyDealDetail item = data.list[i];
            ShopDailyDealComp comp = null;
            // item.id picks the container, but the loop position i picks the child: ids below 6
            // use dailyContent child i, and the rest use featuredContent child i - 6. For example,
            // the entry at position 7 with id 7 fills featured child 1. Entries must therefore
            // come in this order, with featured ones from position 6 on, or GetChild reads the
            // wrong child or one that does not exist.
            if (item.id < 6) {
                comp = dailyContent.transform.GetChild(i).GetComponent<ShopDailyDealComp>();
            } else {
                comp = featuredContent.transform.GetChild(i - 6).GetComponent<ShopDailyDealComp>();
            }

            comp.notAvaiableGO.SetActive(false);

            ConfigDailyDealRecord config = SGConfigManager.configDailyDeal.GetConfigById(item.cid);
            if (config != null) {
                comp.id = item.id;

                // The gem price is item.geu times item.v rounded up, plus the flat item.fge;
                // non-positive parts are skipped. Gold is priced only when no gem price results.
                // For example, geu 10, v 2, fge 5 gives 25 gems and 0 gold; geu 0, fge 0, gou 100,
                // v 2, fgo 50 gives 0 gems and 250 gold.
                comp.gemPrice = 0;
                if (item.geu > 0) {
                    comp.gemPrice += Mathf.CeilToInt((item.geu * item.v));
                }
                if (item.fge > 0) {
                    comp.gemPrice += item.fge;
                }
                if (comp.gemPrice <= 0) {
                    comp.goldPrice = 0;
                    if (item.gou > 0) {
                        comp.goldPrice += (item.gou * item.v);
                    }
                    if (item.fgo > 0) {
                        comp.goldPrice += item.fgo;
                    }
                } else {
                    comp.goldPrice = 0;
                }

                comp.lbCategory.text = LocalizationManager.GetLocalizeWithShopKey(config.category);
                // The label shows gold when it is positive and gems otherwise, while the icon
                // switches on gemPrice. When both are 0, the slot shows "0" with the gold icon.
                comp.lbPrice.text = comp.goldPrice > 0 ? comp.goldPrice.ToString() : comp.gemPrice.ToString();
                comp.iconCurrency.sprite = comp.gemPrice > 0 ? SGResourceManager.GetCommonIcon("sp_gem") : SGResourceManager.GetCommonIcon("sp_gold");

                // The sold-out button is set active exactly when item.b is 0.
                comp.btnSoldout.IsActive = (item.b == 0);

                // The reward checks below are separate ifs, not an else chain. An entry whose
                // config lists several reward types runs each matching block, and later blocks
                // overwrite lbTitle and the item fields set by earlier ones. The exception is a
                // CHEST block, which ends the entry with continue.
                Dictionary<DailyDealItemReward, int> rewardType = config.GetItemReward();

                if (rewardType.ContainsKey(DailyDealItemReward.BATTLE_PASS)) {
                    // config.title is a format string, and item.v fills its first placeholder.
                    comp.lbTitle.text = string.Format(config.title, item.v);

                    comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_battle_pass");

                    comp.itemName = ScriptLocalization.UI_BATTLE_PASS;
                    comp.itemDescription = string.Format(config.title, item.v);
                    comp.itemRarity = AbilityRarity.Common;
                    comp.itemRewardExp = item.v;
                    comp.hasFrame = true;

                    comp.currency = true;
                }

                // Looks up the character by item.rid. If it is not found, bg, icon, name, rarity
                // and the exp values keep whatever the reused slot held before.
                if (rewardType.ContainsKey(DailyDealItemReward.CHARACTER_EXP)) {
                    comp.lbTitle.text = string.Format(config.title, item.v);

                    int id = item.rid;
                    ConfigCharacterRecord character = SGConfigManager.configCharacter.GetCharacterByID(id);
                    if (character != null) {
                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity((ItemRarity)character.rarity);
                        comp.icon.sprite = SGResourceManager.GetCharacterIcon(character.avatar);
                        comp.itemName = LocalizationManager.GetLocalizeWithName(character.displayName);
                        comp.itemRarity = (AbilityRarity)character.rarity;

                        // x becomes the current exp and y the maximum, read from the player's
                        // inventory for this id and rarity.
                        Vector2Int exp = SGPlayersManager.PlayerMe.Inventory.GetExpAbility(item.rid, (AbilityRarity)character.rarity);
                        comp.currentExp = exp.x;
                        comp.itemMaxExp = exp.y;
                    }

                    comp.itemDescription = string.Empty;
                    comp.itemRewardExp = item.v;
                    comp.hasFrame = true;
                }

                if (rewardType.ContainsKey(DailyDealItemReward.CHARACTER)) {
                    comp.lbTitle.text = string.Format(config.title, item.v);

                    int id = item.rid;

                    // Rarity starts at Epic, and each later substring test on config.itemReward
                    // can replace it, so the last match wins. For example, a reward string
                    // containing both the Legendary and Ultimate names yields Ultimate.
                    ItemRarity rarity = ItemRarity.Epic;
                    if (config.itemReward.Contains(ItemRarity.Legendary.ToString())) {
                        rarity = ItemRarity.Legendary;
                    }
                    if (config.itemReward.Contains(ItemRarity.Immortal.ToString())) {
                        rarity = ItemRarity.Immortal;
                    }
                    if (config.itemReward.Contains(ItemRarity.Ultimate.ToString())) {
                        rarity = ItemRarity.Ultimate;
                    }

                    comp.bg.sprite = SGResourceManager.LoadFrameByRarity(rarity);
                    comp.icon.sprite = SGResourceManager.LoadFighterIconByRarity(rarity);

                    comp.itemName = string.Format(config.title, item.v);
                    comp.itemRarity = (AbilityRarity)rarity;
                    comp.itemRewardExp = item.v;
                    comp.hasFrame = true;
                    comp.chestType = (ChestType)ADSharedUtils.GetChestTypeByItemRarity(rarity);

                    // The not-available overlay is shown only when the inventory is full for this
                    // rarity and item.b is 0.
                    if (SGPlayersManager.PlayerMe.Inventory.IsFullCharacterSameRarity((int)rarity) && item.b == 0) {
                        comp.notAvaiableGO.SetActive(true);
                    }

                }

                if (rewardType.ContainsKey(DailyDealItemReward.CHEST)) {
                    comp.lbTitle.text = string.Format(config.title, item.v);

                    // The first chest name found in config.itemReward, in this order, decides the
                    // icon, chest type, name and frame. If none matches, those fields keep their
                    // earlier values.
                    if (config.itemReward.Contains(ChestType.SILVER.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_silver");
                        comp.chestType = ChestType.SILVER;
                        comp.itemName = ScriptLocalization.SILVER_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Common;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Common);
                    } else if (config.itemReward.Contains(ChestType.GOLD.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_gold");
                        comp.chestType = ChestType.GOLD;
                        comp.itemName = ScriptLocalization.GOLDEN_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Rare;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Rare);
                    } else if (config.itemReward.Contains(ChestType.PLATINUM.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_platinum");
                        comp.chestType = ChestType.PLATINUM;
                        comp.itemName = ScriptLocalization.PLATINUM_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Epic;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Epic);
                    } else if (config.itemReward.Contains(ChestType.CRYSTAL.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_crystal");
                        comp.chestType = ChestType.CRYSTAL;
                        comp.itemName = ScriptLocalization.CRYSTAL_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Epic;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Epic);
                    } else if (config.itemReward.Contains(ChestType.EPIC.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_epic");
                        comp.chestType = ChestType.EPIC;
                        comp.itemName = ScriptLocalization.EPIC_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Epic;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Epic);
                    } else if (config.itemReward.Contains(ChestType.LEGENDARY.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_legendary");
                        comp.chestType = ChestType.LEGENDARY;
                        comp.itemName = ScriptLocalization.LEGENDARY_CHEST_NAME;
                        comp.itemRarity = AbilityRarity.Legendary;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Legendary);
                    } else if (config.itemReward.Contains(ChestType.IMMORTAL.ToString())) {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_chest_immortal");
                        comp.chestType = ChestType.IMMORTAL;
                        comp.itemName = "Immortal Chest";
                        comp.itemRarity = AbilityRarity.Immortal;

                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity(ItemRarity.Immortal);
                    }


                    comp.itemDescription = string.Format(config.title, item.v);
                    comp.itemRewardExp = item.v;
                    comp.hasFrame = true;

                    comp.currency = true;

                    // The CHEST branch shows the slot itself and continues the loop. This skips
                    // the ABILITY and equipment blocks and the final SetActive.
                    comp.gameObject.SetActive(true);
                    continue;
                }

                if (rewardType.ContainsKey(DailyDealItemReward.ABILITY)) {
                    // Looks up the ability by item.rid. When it is found, the title format
                    // receives both item.v and the localized ability name, and this is the only
                    // branch that sets hasFrame to false. When it is not found, only a generic
                    // icon and the title are set.
                    var ability = SGResourceManager.GetAbilityByID(item.rid);
                    if (ability != null) {
                        comp.bg.sprite = SGResourceManager.LoadFrameByRarity((ItemRarity)ability.abilityRarity);
                        comp.icon.sprite = ability.GetSpriteIcon;

                        comp.lbTitle.text = string.Format(config.title, item.v, LocalizationManager.GetLocalizeWithName(ability.displayName));

                        comp.itemName = LocalizationManager.GetLocalizeWithName(ability.displayName);
                        comp.itemDescription = string.Empty;
                        comp.itemRarity = ability.abilityRarity;
                        comp.itemRewardExp = item.v;
                        comp.hasFrame = false;

                        Vector2Int exp = SGPlayersManager.PlayerMe.Inventory.GetExpAbility(item.rid, ability.abilityRarity);
                        comp.currentExp = exp.x;
                        comp.itemMaxExp = exp.y;
                    } else {
                        comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_ability");
                        comp.lbTitle.text = string.Format(config.title, item.v);
                    }
                }

                if (rewardType.ContainsKey(DailyDealItemReward.EQUIPMENT) || rewardType.ContainsKey(DailyDealItemReward.WEAPON)) {

                    comp.lbTitle.text = string.Format(config.title, item.v);

                    // EQUIPMENT wins when both keys are present. Rarity defaults to Legendary and
                    // is replaced by Immortal or Ultimate through substring tests on
                    // config.itemReward, with the last match winning.
                    DailyDealItemReward type = rewardType.ContainsKey(DailyDealItemReward.EQUIPMENT) ? DailyDealItemReward.EQUIPMENT : DailyDealItemReward.WEAPON;
                    ItemRarity rarity = ItemRarity.Legendary;
                    if (config.itemReward.Contains(ItemRarity.Immortal.ToString())) {
                        rarity = ItemRarity.Immortal;
                    }
                    if (config.itemReward.Contains(ItemRarity.Ultimate.ToString())) {
                        rarity = ItemRarity.Ultimate;
                    }

                    comp.icon.sprite = type == DailyDealItemReward.EQUIPMENT ? SGResourceManager.LoadGearIconByRarity(rarity) : SGResourceManager.LoadWeaponIconByRarity(rarity);

                    comp.itemRarity = (AbilityRarity)rarity;

                    // Maps the rarity to a chest type for the slot; Immortal and Ultimate both map
                    // to ChestType.IMMORTAL.
                    switch (rarity) {
                        case ItemRarity.Legendary:
                            comp.chestType = ChestType.LEGENDARY;
                            comp.itemName = ScriptLocalization.LEGENDARY_CHEST_NAME;
                            comp.itemDescription = string.Format(config.title, item.v);
                            break;
                        case ItemRarity.Immortal:
                            comp.chestType = ChestType.IMMORTAL;
                            comp.itemName = ScriptLocalization.LEGENDARY_CHEST_NAME;
                            comp.itemDescription = string.Format(config.title, item.v);
                            break;
                        case ItemRarity.Ultimate:
                            comp.chestType = ChestType.IMMORTAL;
                            comp.itemName = ScriptLocalization.LEGENDARY_CHEST_NAME;
                            comp.itemDescription = string.Format(config.title, item.v);
                            break;
                    }

                    comp.bg.sprite = SGResourceManager.LoadFrameByRarity(rarity);
                    comp.itemRewardExp = item.v;
                    comp.hasFrame = true;

                    comp.currency = true;
                }

                // Reached by every configured entry except chests, which were shown and skipped
                // earlier.
                comp.gameObject.SetActive(true);

            } else {
                // The slot stays hidden, since RequestGetDailyDeal deactivated all children before
                // sending the request.
                Debug.LogErrorFormat("ConfigDailyDeal ID {0} not found", item.cid);
            }
        }
    }
}
