/*
 * Drives a limited-time offer tile that sells either a tier pack or a level pack for real money.
 * Both buy paths run the same chain: the game server validates the pack, the pack's config
 * supplies the store product id, and the purchase manager runs the store purchase. After a
 * completed purchase, a coroutine waits briefly and asks the server for the reward. The store
 * purchase is confirmed and reported only when that reward request succeeds. The tile also opens
 * chest info popups and counts down its remaining time on each OnTickPerSec call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopOfferItemComp : MonoBehaviour {
    public Text lbTitle;
    public Text lbHeader;
    public Text lbPrice;
    public Text lbDiscount;
    public Text lbGemReward;
    public Text lbGoldReward;
    public Text lbChestName;
    public Text lbTimeExpired;
    public GameObject goldRewardGO;
    public Image border;
    public Image background;
    public Image iconChest;

    /// <summary>
    /// Level pack id used for validation and config lookup on the level-pack path.
    /// </summary>
    [HideInInspector]
    public int idLevelPack;
    /// <summary>
    /// Tier used on the tier-pack path; a nonzero tier also lets the countdown hide the tile at
    /// expiry.
    /// </summary>
    [HideInInspector]
    public int tier;
    /// <summary>
    /// Remaining seconds, decremented once per OnTickPerSec call.
    /// </summary>
    [HideInInspector]
    public int totalSec;
    /// <summary>
    /// Localized price reported at transaction start; it is not read from the store product.
    /// </summary>
    [HideInInspector]
    public float priceLocalized;

    /// <summary>
    /// The loading overlay shown here is hidden when the validation reply completes or times out,
    /// and stays up while the request is still in progress.
    /// </summary>
    public void OnClickedBuyTierPack() {
        SfxController.Sound.MenuBtnTap();

        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.
        Instance.
        Request<ValidateTierPackResponse>(
        new ValidateTierPackRequest(tier),
        delegate (ValidateTierPackResponse res,
        RALNEREX.UnityNetwork.SGURequestUnit.State state,
        RALNEREX.UnityNetwork.SGURequestUnit unit) {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                UIManager.HideLoading();
                // Only a NO_ERROR validation moves on to the store purchase; any other code shows
                // its number and stops.
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                    OnValidateTierPackSuccess();
                } else {
                    UIManager.ShowMessage("Purchase Error! ErrorCode = " + (int)res.ErrorCode);
                }
            } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting) {
                UnityEngine.Debug.LogWarning("Purchase processing...");
            } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout) {
                // A timeout shows the network message, and the loading overlay is hidden after it.
                UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                UIManager.HideLoading();
            }
        },
        10f,
        0);
    }

    /// <summary>
    /// Runs after the server accepts the tier; a missing tier config goes to the server error
    /// handler as CONF_TIER_PACK_NOT_FOUND, and no purchase starts.
    /// </summary>
    private void OnValidateTierPackSuccess() {
        ConfigTierPackRecord config = SGConfigManager.configTierPack.GetConfigByTier(tier);
        if (config == null) {
            ServerErrorHandler.HandleError(RALNEREX.UnityNetwork.ErrorCode.CONF_TIER_PACK_NOT_FOUND);
        } else {
            // Transaction start is reported with the tile's localized price and the config's
            // product id before the store flow begins.
            ADAnalytic.TransactionStart("offer", priceLocalized, config.productId, SGPlayersManager.PlayerMe.Level);
            ManualSingletonMono<PurchaseManager>.
               Instance.BuyProductID(config.productId, delegate (PurchaseUnit res) {
                   if (res.purchaseState == PurchaseState.INCOMPLETE) {
                       UnityEngine.Debug.Log("Purchase still in progress");
                   } else if (res.purchaseState == PurchaseState.FAILED || res.errorCode != PlayFab.PlayFabErrorCode.Success) {
                       UIManager.ShowMessage("Purchase Failed! ErrorCode = " + (int)res.errorCode);
                   } else if (res.purchaseState == PurchaseState.COMPLETED) {
                       // The pending purchase is confirmed only after the reward request reports
                       // success; on an error or timeout it is left unconfirmed.
                       StartCoroutine(RequestRewardTierPack(delegate (bool success) {
                           if (success) {
                               ManualSingletonMono<PurchaseManager>.
                                  Instance.ConfirmPendingPurchase(res.product);
                               ADAnalytic.IAPPurchased("offer", (float)res.product.metadata.localizedPrice, res.product.definition.id, SGPlayersManager.PlayerMe.Level, res.product.transactionID);
                           }
                       }));
                   }
               });
        }
    }

    /// <summary>
    /// Waits 1.5 seconds before sending the argument-less reward request; the callback receives
    /// true only on a NO_ERROR reply and false on an error reply or timeout.
    /// </summary>
    private IEnumerator RequestRewardTierPack(System.Action<bool> callback) {
        UIManager.ShowLoading();
        yield return new WaitForSeconds(1.5f);
        ManualSingletonMono<SGUNet>.
            Instance.
            Request<RewardTierPackResponse>(
            new RewardTierPackRequest(),
            delegate (RewardTierPackResponse res,
            RALNEREX.UnityNetwork.SGURequestUnit.State state,
            RALNEREX.UnityNetwork.SGURequestUnit unit) {
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                    UIManager.HideLoading();
                    if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                        UIManager.ShowMessage("Thank you for your purchase!", "Purchase Success");

                        // The callback runs before the chest popup opens, so confirmation does not
                        // depend on the reply having chest content.
                        if (callback != null)
                            callback(true);

                        if (res.chestRewardContent != null) {
                            var chestRewardInfo = new ChestRewardInfo();
                            chestRewardInfo.goldReward = res.chestRewardContent.goldReward;
                            chestRewardInfo.items = res.chestRewardContent.itemsReward;
                            chestRewardInfo.itemsRewardExp = res.chestRewardContent.itemsExp;
                            // Here the chest type is taken from the reply's chestType.
                            chestRewardInfo.chestType = (ChestType)res.chestRewardContent.chestType;
                            UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestRewardInfo);
                        }

                        // When the player has no offers left, the first shop tab toggle is
                        // switched on.
                        if (!SGPlayersManager.PlayerMe.HasAnyItemOffer()) {
                            ManualSingletonMono<ShopUIContainer>.Instance.togglesUI[0].isOn = true;
                        }
                    } else {
                        if (callback != null)
                            callback(false);
                    }
                } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting) {
                    UnityEngine.Debug.LogWarning("Purchase processing...");
                } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout) {
                    // A timeout reports false, so the store purchase stays unconfirmed.
                    UIManager.HideLoading();
                    UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                    if (callback != null)
                        callback(false);
                }
            },
            10f,
            0f);
    }

    /// <summary>
    /// Shows the tier pack's reward chest in an info-only popup, with the chest type derived from
    /// the config's chestIdReward and the rank taken from the player; a missing config only logs.
    /// </summary>
    public void OnClickedInfoTierPack() {
        SfxController.Sound.MenuBtnTap();

        ConfigTierPackRecord config = SGConfigManager.configTierPack.GetConfigByTier(tier);
        if (config == null) {
            UnityEngine.Debug.Log("Cannot find TierPack tier = " + tier);
            return;
        }

        ChestInfoParam chestInfoParam = new ChestInfoParam();
        chestInfoParam.onlyShowInfo = true;
        chestInfoParam.isBuyFromShop = true;
        chestInfoParam.chestType = (ChestType)ADSharedUtils.GetChestTypeById(config.chestIdReward);
        chestInfoParam.chestRank = SGPlayersManager.PlayerMe.Rank;
        UIManager.ShowDialog(UIDialogName.PopupChestInfo, chestInfoParam);
    }

    /// <summary>
    /// Level-pack counterpart of OnClickedBuyTierPack, validating by idLevelPack instead of tier.
    /// </summary>
    public void OnClickedBuyLevelPack() {
        SfxController.Sound.MenuBtnTap();

        UIManager.ShowLoading();
        UnityEngine.Debug.Log("ValidateLevelPackRequest ne");
        ManualSingletonMono<SGUNet>.
        Instance.
        Request<ValidateLevelPackResponse>(
        new ValidateLevelPackRequest(idLevelPack),
        delegate (ValidateLevelPackResponse res,
        RALNEREX.UnityNetwork.SGURequestUnit.State state,
        RALNEREX.UnityNetwork.SGURequestUnit unit) {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                UIManager.HideLoading();
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                    OnValidateLevelPackSuccess();
                } else {
                    UIManager.ShowMessage("Purchase Error! ErrorCode = " + (int)res.ErrorCode);
                }
            } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting) {
                UnityEngine.Debug.LogWarning("Purchase processing...");
            } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout) {
                UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                UIManager.HideLoading();
            }
        },
        10f,
        0);
    }

    /// <summary>
    /// Same chain as the tier path, keyed by idLevelPack; a missing config is reported as
    /// CONF_LEVEL_PACK_NOT_FOUND.
    /// </summary>
    private void OnValidateLevelPackSuccess() {
        ConfigLevelPackRecord config = SGConfigManager.configLevelPack.GetConfigById(idLevelPack);
        if (config == null) {
            ServerErrorHandler.HandleError(RALNEREX.UnityNetwork.ErrorCode.CONF_LEVEL_PACK_NOT_FOUND);
        } else {
            UnityEngine.Debug.Log("OnValidateLevelPackSuccess ne");
            ADAnalytic.TransactionStart("offer", priceLocalized, config.productId, SGPlayersManager.PlayerMe.Level);
            ManualSingletonMono<PurchaseManager>.
               Instance.BuyProductID(config.productId, delegate (PurchaseUnit res) {
                   if (res.purchaseState == PurchaseState.INCOMPLETE) {
                       UnityEngine.Debug.Log("Purchase still in progress");
                   } else if (res.purchaseState == PurchaseState.FAILED || res.errorCode != PlayFab.PlayFabErrorCode.Success) {
                       UIManager.ShowMessage("Purchase Failed! ErrorCode = " + (int)res.errorCode);
                   } else if (res.purchaseState == PurchaseState.COMPLETED) {
                       // As on the tier path, confirmation and the IAP event wait for the reward
                       // request to succeed.
                       StartCoroutine(RequestRewardLevelPack(delegate (bool success) {
                           if (success) {
                               ManualSingletonMono<PurchaseManager>.
                                  Instance.ConfirmPendingPurchase(res.product);
                               ADAnalytic.IAPPurchased("offer", (float)res.product.metadata.localizedPrice, res.product.definition.id, SGPlayersManager.PlayerMe.Level, res.product.transactionID);
                           }
                       }));
                   }
               });
        }
    }

    /// <summary>
    /// Same flow as RequestRewardTierPack, sending the argument-less level pack reward request
    /// after the same 1.5 second wait.
    /// </summary>
    private IEnumerator RequestRewardLevelPack(System.Action<bool> callback) {
        UIManager.ShowLoading();
        yield return new WaitForSeconds(1.5f);
        UnityEngine.Debug.Log("RequestRewardLevelPack ne");
        ManualSingletonMono<SGUNet>.
            Instance.
            Request<RewardLevelPackResponse>(
            new RewardLevelPackRequest(),
            delegate (RewardLevelPackResponse res,
            RALNEREX.UnityNetwork.SGURequestUnit.State state,
            RALNEREX.UnityNetwork.SGURequestUnit unit) {
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                    UIManager.HideLoading();
                    if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                        UIManager.ShowMessage("Thank you for your purchase!", "Purchase Success");

                        if (callback != null)
                            callback(true);

                        if (res.chestRewardContent != null) {
                            var chestRewardInfo = new ChestRewardInfo();
                            chestRewardInfo.goldReward = res.chestRewardContent.goldReward;
                            chestRewardInfo.items = res.chestRewardContent.itemsReward;
                            chestRewardInfo.itemsRewardExp = res.chestRewardContent.itemsExp;
                            chestRewardInfo.chestType = (ChestType)res.chestRewardContent.chestType;
                            UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestRewardInfo);
                        }

                        if (!SGPlayersManager.PlayerMe.HasAnyItemOffer()) {
                            ManualSingletonMono<ShopUIContainer>.Instance.togglesUI[0].isOn = true;
                        }
                    } else {
                        if (callback != null)
                            callback(false);
                    }
                } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting) {
                    UnityEngine.Debug.LogWarning("Purchase processing...");
                } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout) {
                    UIManager.HideLoading();
                    UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                    if (callback != null)
                        callback(false);
                }
            },
            10f,
            0f);
    }

    /// <summary>
    /// Same info popup as OnClickedInfoTierPack, with the chest taken from the level pack config.
    /// </summary>
    public void OnClickedInfoLevelPack() {
        SfxController.Sound.MenuBtnTap();

        ConfigLevelPackRecord config = SGConfigManager.configLevelPack.GetConfigById(idLevelPack);
        if (config == null) {
            UnityEngine.Debug.Log("Cannot find LevelPack id = " + idLevelPack);
            return;
        }

        var chestInfoParam = new ChestInfoParam();
        chestInfoParam.onlyShowInfo = true;
        chestInfoParam.isBuyFromShop = true;
        chestInfoParam.chestType = (ChestType)ADSharedUtils.GetChestTypeById(config.chestIdReward);
        chestInfoParam.chestRank = SGPlayersManager.PlayerMe.Rank;
        UIManager.ShowDialog(UIDialogName.PopupChestInfo, chestInfoParam);
    }

    /// <summary>
    /// Decrements first, then formats: with totalSec 2, one call shows the time for 1 second and
    /// the next shows "--".
    /// </summary>
    public void OnTickPerSec() {
        totalSec--;
        if (totalSec > 0) {
            lbTimeExpired.text = "Ends in: " + Utils.GetStringTimeByTotalSeconds(totalSec);
        } else {
            lbTimeExpired.text = "--";
            // Only tier packs hide on expiry; with tier 0 the tile stays visible showing "--", and
            // further ticks keep decrementing below zero.
            if (tier != 0) {
                gameObject.SetActive(false);
            }
        }
    }
}
