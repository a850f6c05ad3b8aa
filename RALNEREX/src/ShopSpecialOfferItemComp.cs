/*
 * Drives a special-offer tile sold for real money, where the offer id serves as both the server's
 * offer key and the store product id. A buy tap has the server validate the offer and then runs
 * the store purchase. After a completed purchase, the tile waits 1.5 seconds and requests the
 * reward, and the purchase is confirmed and reported only when that request succeeds. The tile
 * counts down on each OnTickPerSec call and hides itself when time runs out; its info button opens
 * a popup with the offer id and the time left.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopSpecialOfferItemComp : MonoBehaviour {
    public Text lbTitle;
    public Text lbPrice;
    public Text lbTitleLimit;
    public Text lbTimeExpired;
    public Image border;
    public RawImage rawImage;
    public GameObject loadingObj;
    public GameObject contentObj;

    /// <summary>
    /// Used unchanged as the validation key and as the product id passed to the purchase manager.
    /// </summary>
    [HideInInspector]
    public string offerId;
    /// <summary>
    /// Seconds left; the info popup receives the current value, so it reflects the countdown so
    /// far.
    /// </summary>
    [HideInInspector]
    public int totalSec;
    [HideInInspector]
    public float priceLocalized;

    public void OnClickedBuyItem() {
        SfxController.Sound.MenuBtnTap();

        // Hidden when validation completes or times out, and stays shown while the request is in
        // progress.
        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.
        Instance.
        Request<ValidateSpecialOfferResponse>(
        new ValidateSpecialOfferRequest(offerId),
        delegate (ValidateSpecialOfferResponse res,
        RALNEREX.UnityNetwork.SGURequestUnit.State state,
        RALNEREX.UnityNetwork.SGURequestUnit unit) {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                UIManager.HideLoading();
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                    // Only NO_ERROR continues to the store purchase.
                    OnValidateSuccess();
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
        0f);
    }

    public void OnClickedInfo() {
        SfxController.Sound.MenuBtnTap();
        var popupSpecialOfferParam = new PopupSpecialOfferParam();
        popupSpecialOfferParam.offerId = offerId;
        popupSpecialOfferParam.timeLeft = totalSec;
        UIManager.ShowDialog(UIDialogName.PopupSpecialOffer, popupSpecialOfferParam);
    }

    /// <summary>
    /// Decrements first, so with totalSec 1 the next call hides the tile instead of showing a time.
    /// </summary>
    public void OnTickPerSec() {
        totalSec--;
        if (totalSec > 0) {
            lbTimeExpired.text = "Ends in: " + Utils.GetStringTimeByTotalSeconds(totalSec);
        } else {
            gameObject.SetActive(false);
        }
    }

    private void OnValidateSuccess() {
        ADAnalytic.TransactionStart("offer", priceLocalized, offerId, SGPlayersManager.PlayerMe.Level);
        ManualSingletonMono<PurchaseManager>.
                   Instance.BuyProductID(offerId, delegate (PurchaseUnit res) {
                       if (res.purchaseState == PurchaseState.INCOMPLETE) {
                           UnityEngine.Debug.Log("Purchase still in progress");
                       } else if (res.purchaseState == PurchaseState.FAILED || res.errorCode != PlayFab.PlayFabErrorCode.Success) {
                           UIManager.ShowMessage("Purchase Failed! ErrorCode = " + (int)res.errorCode);
                       } else if (res.purchaseState == PurchaseState.COMPLETED) {
                           // Loading is shown here rather than inside the coroutine, and it is
                           // hidden by the reward reply on completion or timeout.
                           UIManager.ShowLoading();
                           StartCoroutine(RequestRewardSpecialOffer(delegate (bool success) {
                               if (success) {
                                   ManualSingletonMono<PurchaseManager>.
                                      Instance.ConfirmPendingPurchase(res.product);

                                   ADAnalytic.IAPPurchased("offer", (float)res.product.metadata.localizedPrice, res.product.definition.id, SGPlayersManager.PlayerMe.Level, res.product.transactionID);
                               }
                           }));
                       }
                   });
    }

    /// <summary>
    /// The callback gets true only on a NO_ERROR reward reply and false on an error reply or
    /// timeout; the reward request carries no offer id.
    /// </summary>
    private IEnumerator RequestRewardSpecialOffer(System.Action<bool> callback) {
        yield return new WaitForSeconds(1.5f);
        ManualSingletonMono<SGUNet>.
            Instance.
            Request<RewardSpecialOfferResponse>(
            new RewardSpecialOfferRequest(),
            delegate (RewardSpecialOfferResponse res,
            RALNEREX.UnityNetwork.SGURequestUnit.State state,
            RALNEREX.UnityNetwork.SGURequestUnit unit) {
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                    UIManager.HideLoading();
                    if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                        UIManager.ShowMessage("Thank you for your purchase!", "Purchase Success");

                        // Called before the chest popup and viewport change, so confirmation does
                        // not depend on chest content.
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

                        // Hides the special offer menu's viewport after a successful reward, when
                        // that menu instance exists.
                        if (MenuSpecialOffer.instance != null) {
                            MenuSpecialOffer.instance.viewPort.SetActive(false);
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
                    // A timeout reports false, so the store purchase is left unconfirmed.
                    if (callback != null)
                        callback(false);
                }
            },
            10f,
            0f);
    }
}
