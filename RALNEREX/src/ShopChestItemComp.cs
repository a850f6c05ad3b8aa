using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RALNEREX.UnityNetwork;
using UnityEngine.Analytics;

public class ShopChestItemComp : MonoBehaviour
{
    public Text lbTitle;
    public Text lbPrice;
    public Image icon;
    [HideInInspector] public int itemId;
    [HideInInspector] public int gemPrice;
    [HideInInspector] public ChestType chestType = ChestType.GOLD;

    public void OnClickedItem()
    {
        SfxController.Sound.MenuBtnTap();

        var info = new ChestInfoParam();
        info.isBuyFromShop = true;
        info.shopItemId = itemId;
        info.gemPrice = gemPrice;
        info.chestType = chestType;
        // The chest rank is taken from the local player's current rank.
        info.chestRank = SGPlayersManager.PlayerMe.Rank;
        UIManager.ShowDialog(UIDialogName.PopupChestInfo, info);

        var chestId = ADSharedUtils.GetChestIdByType(chestType);
        var chestName = ADSharedUtils.GetChestNameByType(chestType);
        ADAnalytic.StoreItemClicked(StoreType.Soft, chestId, chestName);
    }

    public void OnClickedAdsFreeChest() {
        SfxController.Sound.MenuBtnTap();
        // Does nothing while GlobalTimer reports time left on the free chest.
        if (GlobalTimer.timeGetFreeChestLeft > 0) return;
        UnityAdsManager.instance.ShowAd((result) => {
            // A skipped ad is rewarded the same as a finished one; any other result does nothing.
            if (result == UnityEngine.Advertisements.ShowResult.Finished || result == UnityEngine.Advertisements.ShowResult.Skipped) {
                // Reward
                StartCoroutine(RewardFreeChest_Coroutine(result));
            }
        });
    }

    /// <summary>
    /// Waits 1.5 seconds before showing loading and requesting the reward. The result is kept only
    /// to choose between the complete and skip analytics events.
    /// </summary>
    private IEnumerator RewardFreeChest_Coroutine(UnityEngine.Advertisements.ShowResult result) {
        yield return new WaitForSeconds(1.5f);
        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.Instance.Request<AdsGetFreeChestResponse>(new AdsGetFreeChestRequest(), (res, state, unit) => {
            if (state == SGURequestUnit.State.Completed) {
                UIManager.HideLoading();
                // This success flag goes to the ad analytics events below.
                var isAdsShowSuccess = res.ErrorCode == ErrorCode.OK;
                if (res.ErrorCode == ErrorCode.OK) {
                    if (res.chestReward != null) {
                        var chestRewardInfo = new ChestRewardInfo();
                        chestRewardInfo.goldReward = res.chestReward.goldReward;
                        chestRewardInfo.items = res.chestReward.itemsReward;
                        chestRewardInfo.itemsRewardExp = res.chestReward.itemsExp;
                        // The reward dialog always shows a SILVER chest, whatever this cell's
                        // chestType is.
                        chestRewardInfo.chestType = ChestType.SILVER;
                        UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestRewardInfo);
                    }
                    // The price label shows the time from the server clock to res.newTime. It is
                    // updated even when chestReward is null.
                    lbPrice.text = Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer, res.newTime, false);
                }
                else
                    ServerErrorHandler.HandleError(res.ErrorCode);

                if (result == UnityEngine.Advertisements.ShowResult.Finished) ADAnalytic.AdsComplete(isAdsShowSuccess, "rewardedVideo", AdvertisingNetwork.UnityAds);
                if (result == UnityEngine.Advertisements.ShowResult.Skipped) ADAnalytic.AdsSkip(isAdsShowSuccess, "rewardedVideo", AdvertisingNetwork.UnityAds);
            } 
            else {
                UIManager.HideLoading();
                if (result == UnityEngine.Advertisements.ShowResult.Finished) ADAnalytic.AdsComplete(false, "rewardedVideo", AdvertisingNetwork.UnityAds);
                if (result == UnityEngine.Advertisements.ShowResult.Skipped) ADAnalytic.AdsSkip(false, "rewardedVideo", AdvertisingNetwork.UnityAds);
            }
        }, timeOut: 10);
    }
}
