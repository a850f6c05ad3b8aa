/*
 * Popup for buying tower keys with gems or earning them by watching a rewarded video. The plus and
 * minus buttons change a key count and its gem total together and refresh the labels. The buy
 * button checks gems locally and then sends the count to the server. The video path shows a Unity
 * ad and, on a finished or skipped result, asks the server for the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using RALNEREX.UnityNetwork;

public class PopupBuyTowerKey : MonoBehaviour
{
    public Text lbCountKey;
    public Text lbCountGem;

    /// <summary>
    /// countGem stays equal to countTowerKey times TOWER_KEY_COST, because both are changed
    /// together in every step; for example, three keys cost three times TOWER_KEY_COST.
    /// </summary>
    private int countTowerKey = 1;
    private int countGem = GameConst.TOWER_KEY_COST;

    public void OnClickBtnDecrease()
    {
        SfxController.Sound.MenuBtnTap();
        // Keeps the count at one or more, so the gem total never drops below a single key's cost.
        if (countTowerKey > 1)
        {
            countTowerKey--;
            countGem -= GameConst.TOWER_KEY_COST;

            UpdateContentUI();
        }
    }

    public void OnClickBtnIncrease()
    {
        SfxController.Sound.MenuBtnTap();
        countTowerKey++;
        countGem += GameConst.TOWER_KEY_COST;
        UpdateContentUI();
    }

    public void OnClickWatchVideoAds()
    {
        SfxController.Sound.MenuBtnTap();
        if (UnityAdsManager.instance == null)
            return;

        // Blocks the ad once the player already holds at least the recharge maximum of tower keys.
        if (SGPlayersManager.PlayerMe.Property.TowerKey >= SGPlayersManager.PlayerMe.pveInfo.rechargeMaxTK)
        {
            UIManager.ShowMessage("Max Tower Key");
            return;
        }
        UnityAdsManager.instance.ShowAd((ShowResult result) => HandlerShowResultVideoAds(result));
    }

    public void OnClickBuyTowerKey()
    {
        SfxController.Sound.MenuBtnTap();
        // Only a local pre-check on the cached gem count; the server reply decides whether the
        // purchase succeeds.
        if (SGPlayersManager.PlayerMe.Property.Gem < countGem)
        {
            UIManager.ShowMessage("Not Enough Gem!");
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request<BuyTowerKeyResponse>(
            new BuyTowerKeyRequest(countTowerKey),
            (res, state, unit) =>
            {
                // The callback can also run while the request is still in progress, so only the
                // Completed state shows a result to the player.
                if (state == SGURequestUnit.State.Completed)
                {
                    if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                    {
                        UIManager.ShowMessage("Buy Tower Key Success!", "Congratulation");
                    }
                    else
                    {
                        UIManager.ShowMessage("Buy Tower Key Error! ErrorCode = " + (int)res.ErrorCode);
                    }
                }
                else if (state == SGURequestUnit.State.Requesting)
                {
                    Debug.LogWarning("Buy Tower Key processing...");
                }
            });
    }

    private void HandlerShowResultVideoAds(ShowResult result)
    {
        // A skipped ad still claims the reward, the same as a finished one.
        if (result == ShowResult.Finished || result == ShowResult.Skipped)
        {
            ManualSingletonMono<SGUNet>.Instance.Request(new GetVideoRewardPVERequest(),
                (GetVideoRewardPVEResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
                {
                    if (state == SGURequestUnit.State.Completed)
                    {
                        // Analytics are sent once the request completes, whatever ErrorCode the
                        // server returned.
                        if (result == ShowResult.Finished)
                            ADAnalytic.AdsComplete(true, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                        if (result == ShowResult.Skipped)
                            ADAnalytic.AdsSkip(false, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                    }
                });
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    void UpdateContentUI()
    {
        // Concatenating with an empty string turns the ints into label text.
        lbCountKey.text = string.Empty + countTowerKey;
        lbCountGem.text = string.Empty + countGem;
    }

    public void OnClickButtonClose()
    {
        SfxController.Sound.BtnCancel();
        gameObject.SetActive(false);
    }
}
