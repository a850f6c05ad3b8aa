/*
 * Shows a dialog for the ChestInfoParam passed as the dialog Parameter. It fills in the chest's
 * rank, ability cards, equipment tiers and guaranteed rarity from the open-chest config, then
 * picks one action mode from the chest's state: claim reward, shop purchase, start unlock, or open
 * now. In open-now mode a repeating invoke copies the slot's countdown text each second, and
 * Update keeps the gem price and ads button current. Button handlers send SGUNet requests; on
 * success most close this dialog and show PopupOpenChest with the rewards. The chest field is set
 * in Shown and read by Update and the handlers, so Shown must run before them, and Hidden cancels
 * the repeating invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupChestInfo : UIDialog
{
    public static Action OnShowPopup;
    public static Action OnHidePopup;
    /// <summary>
    /// Raised from Shown only for a slot chest that is neither a claim reward nor a shop purchase,
    /// after chestSlotInCountdown has been read, so listeners see the current value.
    /// </summary>
    public static Action<PopupChestInfo> OnShownPopupChestInfo;
    public GameObject contentStartUnlock;
    public GameObject contentOpenNow;
    public GameObject contentTimeCountdown;
    public GameObject contentNotiCountdownWIP;
    public GameObject contentBuy;
    public GameObject contentAds;
    public GameObject contentClaimReward;
    public GameObject contentWarranty;
    public Text lbTitle;
    public Text lbTime;
    public Text lbNumItems;
    public Text lbGuaranteeItems;
    public Text lbNumCards;
    public Text lbGuaranteeCardRare;
    public Text lbGuaranteeCardEpic;
    public Text lbGemPrice;
    public Text lbGemRequired;
    public Text txt_chestRank;
    public Image iconChest;
    public Image iconGuarantee;
    public Image img_chestRank;
    public Button btnUnlock;
    public Button btnOpenChestBuyGem;

    /// <summary>
    /// Set from Parameter at the start of each Shown; Update, the gem-price refresh and every click
    /// handler read it.
    /// </summary>
    private ChestInfoParam chest;
    /// <summary>
    /// Key of the slot whose chest is counting down, or -1 when none is, as compared in Shown and
    /// Update; only the non-shop, non-claim branch of Shown assigns it.
    /// </summary>
    public int chestSlotInCountdown;

    /// <summary>
    /// The unlock button is bound once here, unlike btnOpenChestBuyGem, which Shown rebinds on
    /// every show because its action depends on the chest.
    /// </summary>
    public override void Init()
    {
        base.Init();
        btnUnlock.onClick.AddListener(OnClickedStartUnlock);
    }

    public override void Shown()
    {
        base.Shown();

        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ActiveTopRenders(false, false);
        }

        if (OnShowPopup != null)
            OnShowPopup();
        // A null Parameter leaves chest null, which is logged and stops Shown before any panel is
        // set up.
        chest = (ChestInfoParam) Parameter;

        if (chest == null)
        {
            Debug.LogError("Chest Info NULLLL");
            return;
        }

        // The "another chest is counting down" notice starts hidden and is only turned back on in
        // the open-now branch below.
        contentNotiCountdownWIP.SetActive(false);

        txt_chestRank.text = ADUtils.GetRankNameLocalize(chest.chestRank);
        var rankConfig = SGConfigManager.configLeagueMatch.GetConfigByRank(chest.chestRank);
        img_chestRank.sprite = SGResourceManager.GetRankIcon(rankConfig.iconRank);

        contentClaimReward.SetActive(false);

        ConfigOpenChestRecord configOpenChestRecord =
            SGConfigManager.configOpenChest.GetChestByID(
                ADSharedUtils.GetChestIdByType(chest.chestType));

        lbTitle.text =
            LocalizationManager.GetLocalizeWithName(
                ADSharedUtils.GetChestNameByType(
                    chest.chestType));

        // Ability card count and equipment stack are looked up by the player's own rank, while the
        // rank label and tier list use the chest's rank.
        int AbilityStack =
            configOpenChestRecord.GetAbilityStackByRank(SGPlayersManager.PlayerMe.Rank);

        lbNumCards.text =
            $"x{AbilityStack.ToString()} {ScriptLocalization.SHOP_ABILITY_CARD}";

        // A drop rate of 1 or more is shown as a guaranteed count, truncated by the int cast: 2.7
        // shows "x2". Below 1 the whole row is hidden.
        float abilityDropRateRare = configOpenChestRecord.GetAbilityDropRate(1);
        if (abilityDropRateRare >= 1)
        {
            int cardGuaranteeRare = (int) abilityDropRateRare;

            lbGuaranteeCardRare.text = $"x{cardGuaranteeRare}";
            lbGuaranteeCardRare.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            lbGuaranteeCardRare.transform.parent.gameObject.SetActive(false);
        }

        float abilityDropRateEpic = configOpenChestRecord.GetAbilityDropRate(2);
        if (abilityDropRateEpic >= 1)
        {
            int cardGuaranteeEpic = (int) abilityDropRateEpic;

            lbGuaranteeCardEpic.text = $"x{cardGuaranteeEpic}";
            lbGuaranteeCardEpic.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            lbGuaranteeCardEpic.transform.parent.gameObject.SetActive(false);
        }

        // equipmentTierDrop is a ';'-separated list. "3;4" shows "xN Tier 3 or 4", a single value
        // shows one tier, and any entries past the second are not shown.
        string[] itemTier = rankConfig.equipmentTierDrop.Split(';');
        int itemStack = configOpenChestRecord.GetEquipmentStackByRank(SGPlayersManager.PlayerMe.Rank);
        string messageEquipment = string.Empty;
        if (itemTier.Length > 1)
            messageEquipment = $"x{itemStack} Tier {itemTier[0]} or {itemTier[1]}";
        else
            messageEquipment = $"x{itemStack} Tier {itemTier[0]}";
        lbNumItems.text = messageEquipment;

        var guaranteeRarity = configOpenChestRecord.GetGuaranteeRarity();

        var checkWarranty = guaranteeRarity != null && guaranteeRarity.Count > 0;

        // Only the first entry of the guarantee collection is shown, with its value as the count
        // and its key used for both the localized text and the rarity icon.
        if (checkWarranty)
        {
            lbGuaranteeItems.text = $"x{guaranteeRarity.ElementAt(0).Value} " +
                                    LocalizationManager.GetLocalizeWithUI(guaranteeRarity.ElementAt(0).Key);

            lbGuaranteeItems.transform.parent.gameObject.SetActive(true);
            iconGuarantee.sprite = SGResourceManager.LoadGearIconByRarity(
                Utils.EnumParse<ItemRarity>(guaranteeRarity.ElementAt(0).Key),
                "_mini");
        }

        // When there is no guarantee the labels above keep old values, but the whole warranty
        // panel is hidden.
        contentWarranty.SetActive(checkWarranty);

        iconChest.sprite = SGResourceManager.GetIconChestByType(chest.chestType);

        // This follows isBuyFromShop for now; the claim and onlyShowInfo branches below hide it
        // again.
        contentBuy.SetActive(chest.isBuyFromShop);

        // Converts the open time from seconds to minutes and then to 30-minute units; for example,
        // 7200 s becomes 120 min and then 4 gems.
        lbGemRequired.text = (configOpenChestRecord.timeOpen / 60 / 30).ToString();

        // Claim-reward mode hides every other panel and reuses the open-now panel. The gem button
        // calls OnClickedClaimReward(true), and the early return means onlyShowInfo is never
        // applied to a claim.
        if (chest.onClaimReward)
        {
            contentNotiCountdownWIP.SetActive(false);
            contentTimeCountdown.SetActive(false);
            contentStartUnlock.SetActive(false);
            contentBuy.SetActive(false);
            contentAds.SetActive(false);
            btnUnlock.gameObject.SetActive(false);

            contentOpenNow.SetActive(true);
            contentClaimReward.SetActive(true);
            btnOpenChestBuyGem.onClick.RemoveAllListeners();
            btnOpenChestBuyGem.onClick.AddListener(() => OnClickedClaimReward(true));
            btnOpenChestBuyGem.gameObject.SetActive(true);

            var priceGem = configOpenChestRecord.timeOpen / 60 / 30;
            lbGemRequired.text = priceGem.ToString();

            lbTime.gameObject.SetActive(true);
            lbTime.text = Utils.GetStringTimeByTotalSeconds(configOpenChestRecord.timeOpen);
            return;
        }
        else
        {
            // Shop mode shows the fixed shop gem price with contentBuy left visible, then falls
            // through to the onlyShowInfo check.
            if (chest.isBuyFromShop)
            {
                lbGemPrice.text = chest.gemPrice.ToString();
                contentStartUnlock.SetActive(false);
                contentOpenNow.SetActive(false);
                contentNotiCountdownWIP.SetActive(false);
                contentTimeCountdown.SetActive(false);
                lbTime.gameObject.SetActive(false);
            }
            else
            {
                chestSlotInCountdown =
                    SGPlayersManager.PlayerMe.Inventory.ChestInCountdown();

                if (OnShownPopupChestInfo != null) OnShownPopupChestInfo(this);

                // The two panels are exclusive: start unlock only when this slot is not open and
                // no slot is counting down, open now otherwise. For example, slot 2 counting down
                // while this is slot 0 gives open now.
                contentStartUnlock.SetActive(!chest.slotChestUI.IsOpen && chestSlotInCountdown == -1);
                contentOpenNow.SetActive(chest.slotChestUI.IsOpen || chestSlotInCountdown != -1);

                if (contentOpenNow.activeSelf)
                {
                    // Shows the notice when a different slot is counting down, and the timer when
                    // none is or this slot is the one.
                    contentNotiCountdownWIP.SetActive(chestSlotInCountdown != -1 &&
                                                      chestSlotInCountdown != chest.slotChestUI.chestKey);

                    contentTimeCountdown.SetActive(chestSlotInCountdown == -1 ||
                                                   chestSlotInCountdown == chest.slotChestUI.chestKey);

                    lbTime.gameObject.SetActive(!contentNotiCountdownWIP.activeSelf);

                    if (contentTimeCountdown.activeSelf)
                    {
                        // Invoked by method name, first immediately and then every second, until
                        // Hidden calls CancelInvoke. Renaming InvokeTimeCountdownPerSec requires
                        // changing this string.
                        InvokeRepeating("InvokeTimeCountdownPerSec", 0, 1);
                        lbTime.text =
                            chest.slotChestUI
                                .lbTimeOpenRemaining.text;

                        // The ads shortcut needs ad support, a ready ad, a UnityAdsManager
                        // instance and the player's remaining allowance.
                        contentAds.SetActive(
                            Advertisement.isSupported &&
                            Advertisement.IsReady() &&
                            UnityAdsManager.instance != null &&
                            SGPlayersManager.PlayerMe.CanViewAdsReduceTimeChest());

                        UpdateGemPriceOpenNowByTimeRemain();

                        btnOpenChestBuyGem.gameObject.SetActive(true);
                    }

                    // Listeners are cleared before adding, so repeated shows of the dialog do not
                    // stack gem-open handlers.
                    btnOpenChestBuyGem.onClick.RemoveAllListeners();
                    btnOpenChestBuyGem.onClick.AddListener(OnClickedOpenChestByGem);
                }
                else if (contentStartUnlock.activeSelf)
                {
                    btnUnlock.gameObject.SetActive(true);
                    // The booster value is used as the fraction of time removed: with timeOpen
                    // 3600 and rate 0.25, 3600 - 900 = 2700 s is shown.
                    float boosterOpenChestSpeedUpRate = SGPlayersManager.PlayerMe.Inventory.GetBoosterValue("CHEST_SPEED_UP");
                    lbTime.text = Utils.GetStringTimeByTotalSeconds(configOpenChestRecord.timeOpen - (int)(configOpenChestRecord.timeOpen * boosterOpenChestSpeedUpRate));
                }
            }
        }

        // Info-only mode overrides the modes set above: it hides every action panel and button and
        // the time label, and leaves only the countdown container active.
        if (chest.onlyShowInfo)
        {
            contentNotiCountdownWIP.SetActive(false);
            contentTimeCountdown.SetActive(true);
            contentStartUnlock.SetActive(false);
            contentOpenNow.SetActive(false);
            contentBuy.SetActive(false);
            contentAds.SetActive(false);
            btnOpenChestBuyGem.gameObject.SetActive(false);

            btnUnlock.gameObject.SetActive(false);
            lbTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Also restores the menu character and centre menu when their instances exist, and raises
    /// OnHidePopup last.
    /// </summary>
    public override void Hidden()
    {
        base.Hidden();
        if (ManualSingletonMono<ControllCharacterMenu>.IsInstanceValid())
        {
            ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveCharacter(true);
        }
        if (MenuCenterUI.instance!=null)
        {
            MenuCenterUI.instance.gameObject.SetActive(true);
        }
        // Stops the once-per-second countdown copy started in Shown.
        CancelInvoke();
        if (OnHidePopup != null)
            OnHidePopup();
    }

    /// <summary>
    /// Runs every frame, but only acts while this popup's slot is the one counting down. It
    /// re-evaluates the ads button and the gem price as time passes.
    /// </summary>
    private void Update()
    {
        if (chest.slotChestUI != null && chestSlotInCountdown != -1 &&
            chestSlotInCountdown == chest.slotChestUI.chestKey)
        {
            if (Advertisement.IsReady() && SGPlayersManager.PlayerMe.CanViewAdsReduceTimeChest())
            {
                contentAds.SetActive(true);
            }
            else
            {
                contentAds.SetActive(false);
            }

            UpdateGemPriceOpenNowByTimeRemain();
        }
    }

    /// <summary>
    /// Mirrors the slot's own remaining-time label rather than computing the time itself.
    /// </summary>
    void InvokeTimeCountdownPerSec()
    {
        lbTime.text =
            chest.slotChestUI.lbTimeOpenRemaining.text;
    }

    /// <summary>
    /// Prices opening now from the slot's remaining seconds: one gem per full 30 minutes, plus one
    /// if there are leftover seconds. For example, 3725 s is 62 min and 5 s, so 62 / 30 = 2, plus 1
    /// gives 3. Exactly 1800 s gives 1.
    /// </summary>
    void UpdateGemPriceOpenNowByTimeRemain()
    {
        // Uses Unity's object-to-bool test, which is false for a missing or destroyed slot UI, so
        // shop and claim chests without a slot are skipped.
        if (!chest.slotChestUI)
        {
            return;
        }

        // At zero or below the chest is ready, so no price is shown.
        if (chest.slotChestUI.timeRemaining <= 0)
        {
            lbGemRequired.text = string.Empty;
        }
        else
        {
            int minuteRemaining =
                chest.slotChestUI.timeRemaining / 60;

            int secondRemaining =
                chest.slotChestUI.timeRemaining % 60;

            int gem = minuteRemaining / 30;

            gem += secondRemaining > 0 ? 1 : 0;

            lbGemRequired.text = gem.ToString();
        }
    }

    /// <summary>
    /// Asks the server to start this slot's countdown. Only the Completed state is handled; on OK
    /// the slot UI, the global remaining time and the cached chest slot are all updated from the
    /// server's open time.
    /// </summary>
    public void OnClickedStartUnlock()
    {
        SfxController.Sound.BtnConfirm();

        string chestId = ADSharedUtils.GetChestIdByType(chest.slotChestUI.chestType);
        int chestKey = chest.slotChestUI.chestKey;

        ManualSingletonMono<SGUNet>.Instance.Request(
            new CountdownChestRequest(
                chestId,
                chestKey),
            (CountdownChestResponse res,
                SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state != SGURequestUnit.State.Completed)
                    return;
                if (res.ErrorCode == ErrorCode.OK)
                {
                    chest.slotChestUI.IsOpen = true;
                    // The remaining time is measured from the server clock, not the device clock,
                    // to the parsed open time.
                    GlobalTimer.timeOpenChestRemaining =
                        Utils.GetTimeSpanByTotalSeconds(
                            GlobalTimer.timeServer,
                            DateTime.Parse(res.timeOpen));

                    Debug.Log("timeOpenChestRemaining = " +
                              GlobalTimer.timeOpenChestRemaining);
                    chest.slotChestUI.SetTimeOpenRemaining(
                        res
                            .timeOpen);
                    SGPlayersManager.PlayerMe.listChestSlots[chestKey].c = 1; //isCoutdown
                    SGPlayersManager.PlayerMe.listChestSlots[chestKey].t = res.timeOpen;
                    ADAnalytic.ChestOpenStart(
                        ((ChestType)
                            ADSharedUtils.GetChestTypeById(chestId)).ToString());
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }

                // Reached on both success and server error, but not for non-completed states,
                // which return early.
                CloseDialog();
            }, 10);
    }

    /// <summary>
    /// Checks the player's gems against chest.gemPrice before sending the open-by-gem request for
    /// this slot.
    /// </summary>
    public void OnClickedOpenChestByGem()
    {
        SfxController.Sound.BtnConfirm();

        if (SGPlayersManager.PlayerMe.Property.Gem < chest.gemPrice)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_201);
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(
            new OpenChestRequest(
                chest.slotChestUI.chestType,
                OpenChestType.GEM,
                chest.slotChestUI.chestKey, true),
            (OpenChestResponse res,
                SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                // Progress callbacks only log; the result is handled once the state is Completed.
                if (state == SGURequestUnit.State.Requesting)
                {
                    Debug.LogWarning("Open Chest processing...");
                    return;
                }

                if (state != SGURequestUnit.State.Completed)
                    return;
                if (res.ErrorCode == 0)
                {
                    // The slot is emptied on any OK response, before checking for reward content.
                    // The dialog closes and PopupOpenChest appears only when rewards are returned.
                    chest.slotChestUI.SetEmptySlot();

                    if (res.rewardContent != null)
                    {
                        ChestRewardInfo info = new ChestRewardInfo();
                        info.goldReward = res.rewardContent.goldReward;
                        info.items = res.rewardContent.itemsReward;
                        info.itemsRewardExp = res.rewardContent.itemsExp;
                        info.chestType = chest.slotChestUI.chestType;

                        // Only this path forwards the chest's rateBoxTrigger to the reward popup.
                        info.rateBoxTrigger = chest.rateBoxTrigger;

                        CloseDialog();
                        UIManager.ShowDialog(UIDialogName.PopupOpenChest,
                            info);
                    }
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }, 10);
    }

    /// <summary>
    /// Buys and opens a shop chest identified by shopItemId. This dialog is not closed here; the
    /// reward popup is shown over it.
    /// </summary>
    public void OnClickedBuyChest()
    {
        SfxController.Sound.BtnConfirm();

        if (SGPlayersManager.PlayerMe.Property.Gem < chest.gemPrice)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_201);
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(
            new OpenChestRequest(
                chest.chestType,
                OpenChestType.GEM,
                chest.shopItemId),
            (OpenChestResponse res,
                SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Requesting)
                {
                    Debug.LogWarning("Open Chest processing...");
                    return;
                }

                if (state != SGURequestUnit.State.Completed)
                    return;
                if (res.ErrorCode == 0)
                {
                    if (res.rewardContent != null)
                    {
                        ChestRewardInfo info = new ChestRewardInfo();
                        info.goldReward = res.rewardContent.goldReward;
                        info.items = res.rewardContent.itemsReward;
                        info.itemsRewardExp = res.rewardContent.itemsExp;
                        info.chestType = chest.chestType;

                        UIManager.ShowDialog(UIDialogName.PopupOpenChest,
                            info);
                    }

                    //Analytic
                    ConfigChestShopRecord config = SGConfigManager.configChestShop.GetConfigById(chest.shopItemId);
                    // The spend is reported to analytics only when the shop config for the item is
                    // found, using its title.
                    if (config != null)
                    {
                        ADAnalytic.SpendVirtualCurrency(
                            "Buy Chest",
                            res.chestId,
                            config.title,
                            "GE",
                            "Crypto",
                            chest.gemPrice);
                    }
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }, 10);
    }

    /// <summary>
    /// The ads button is hidden at once so it cannot be tapped again during the ad. Finished and
    /// skipped ads both go on to the server request; any other result leaves the button hidden
    /// until Update shows it again.
    /// </summary>
    public void OnClickedAdsReduceTime()
    {
        SfxController.Sound.BtnConfirm();
        contentAds.SetActive(false);

        UnityAdsManager.instance.ShowAd(result =>
        {
            if (result == ShowResult.Finished ||
                result == ShowResult.Skipped)
            {
                StartCoroutine(ReduceChestTime_Coroutine(result));
            }
        });
    }

    /// <summary>
    /// Waits 1.5 s after the ad before showing loading and sending the time-reduction request for
    /// this slot.
    /// </summary>
    IEnumerator ReduceChestTime_Coroutine(ShowResult result)
    {
        yield return new WaitForSeconds(1.5f);

        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.Instance.Request(
            new AdsChestTimeRequest(
                chest.slotChestUI.chestKey),
            (AdsChestTimeResponse res,
                SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed)
                {
                    UIManager.HideLoading();
                    // The OK flag is kept for the analytics calls below, which run whether or not
                    // the request succeeded.
                    bool responseResult = res.ErrorCode == ErrorCode.OK;

                    if (res.ErrorCode == ErrorCode.OK)
                    {
                        if (MainMenuUI.instance != null)
                        {
                            MainMenuUI.instance.LoadChestSlots();
                        }

                        // The ads button may come back if the player still has views left after
                        // this one.
                        contentAds.SetActive(Advertisement.isSupported &&
                                             Advertisement.IsReady() &&
                                             UnityAdsManager.instance != null &&
                                             SGPlayersManager.PlayerMe.CanViewAdsReduceTimeChest());

                        // A chestReward in the response means the reduction finished the chest, so
                        // its rewards are shown at once.
                        if (res.chestReward != null)
                        {
                            ChestRewardInfo info = new ChestRewardInfo();
                            info.goldReward = res.chestReward.goldReward;
                            info.items = res.chestReward.itemsReward;
                            info.itemsRewardExp = res.chestReward.itemsExp;
                            info.chestType = chest.slotChestUI.chestType;

                            CloseDialog();
                            UIManager.ShowDialog(UIDialogName.PopupOpenChest,
                                info);
                        }
                    }

                    if (result == ShowResult.Finished)
                    {
                        ADAnalytic.AdsComplete(responseResult, "rewardedVideo",
                            AdvertisingNetwork.UnityAds);
                    }

                    if (result == ShowResult.Skipped)
                    {
                        ADAnalytic.AdsSkip(responseResult, "rewardedVideo",
                            AdvertisingNetwork.UnityAds);
                    }
                }
                else if (state == SGURequestUnit.State.Timeout)
                {
                    UIManager.HideLoading();

                    if (result == ShowResult.Finished)
                    {
                        ADAnalytic.AdsComplete(false, "rewardedVideo",
                            AdvertisingNetwork.UnityAds);
                    }

                    if (result == ShowResult.Skipped)
                    {
                        ADAnalytic.AdsSkip(false, "rewardedVideo",
                            AdvertisingNetwork.UnityAds);
                    }
                }
            }, 10);
    }

    /// <summary>
    /// isOpenNow is true from the gem button bound in Shown. With false the claim is refused when
    /// chest slots are full, and the floating text is placed 300 units below the claim panel.
    /// </summary>
    public void OnClickedClaimReward(bool isOpenNow)
    {
        SfxController.Sound.BtnConfirm();

        // Does nothing unless the current chest is a claim-reward chest.
        if (chest == null || !chest.onClaimReward)
            return;

        if (SGPlayersManager.PlayerMe.Inventory.IsFullChest() && !isOpenNow)
        {
            UISingleton<UIManager>.Instance.AddFloatingText(
                ScriptLocalization.UI_FULL_CHEST_SHORT,
                contentClaimReward.transform.localPosition + Vector3.down * 300);
            return;
        }

        UIManager.ShowLoading();
        // Sends the current game mode with the open-now flag; loading stays shown until a
        // Completed or Timeout state arrives.
        ManualSingletonMono<SGUNet>.Instance.Request(
            new ClaimBattleRewardRequest(
                Singleton<GameModeManager>.Instance.gameMode, isOpenNow),
            (ClaimBattleRewardResponse res,
                SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed)
                {
                    UIManager.HideLoading();
                    if (res.ErrorCode == ErrorCode.OK)
                    {
                        UIManager.ShowMessage(
                            ScriptLocalization.UI_CLAIM_REWARD_SUCCESS,
                            ScriptLocalization.UI_CONGRATULATION);
                        // Refreshes the matchmaking menu's reward and opponent views and the chest
                        // slots after a successful claim.
                        MenuMatchmakingUI.instance.LoadReward();
                        MenuMatchmakingUI.instance.LoadOpponentUI();

                        if (MainMenuUI.instance != null)
                        {
                            MainMenuUI.instance.LoadChestSlots();
                        }

                        if (res.rewardContent != null)
                        {
                            ChestRewardInfo info = new ChestRewardInfo();
                            info.goldReward = res.rewardContent.goldReward;
                            info.items = res.rewardContent.itemsReward;
                            info.itemsRewardExp = res.rewardContent.itemsExp;
                            info.chestType = (ChestType) res.rewardContent.chestType;

                            CloseDialog();
                            UIManager.ShowDialog(UIDialogName.PopupOpenChest,
                                info);
                        }

                        // Hides this popup by name even when no reward content came back and
                        // CloseDialog was not called.
                        UIManager.HideDialog(UIDialogName.PopupChestInfo);
                    }
                    else
                    {
                        ServerErrorHandler.HandleError(res.ErrorCode);
                    }
                }
                else if (state == SGURequestUnit.State.Timeout)
                {
                    UIManager.HideLoading();
                    UIManager.ShowMessage(
                        ScriptLocalization.UI_ERROR_REQUEST_TIME_OUT);
                }
            }, 10);
    }
}
