/*
 * Drives the free tab of the shop: a free chest unlocked by a rewarded ad, and one-time gifts for
 * following the game on several social services. Start hooks the chest component's selection
 * handler and sets up each subscription item from the player's flags. OnEnable and OnDisable keep
 * the chest label tied to GlobalTimer's free chest countdown. Each subscribe button checks the
 * player's flag and asks the server for the gift. On success it marks its item as taken, moves it
 * to the end of the list and opens the matching external page. Selecting the chest plays an ad,
 * then a coroutine requests the reward, shows it and logs the ad result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using RALNEREX.UnityNetwork;

public class ShopFreeUI : MonoBehaviour {

    public GameObject freeShopContent;
    public UICommonComp freeChestItem;
    
    /// <summary>
    /// Items are matched to buttons by subscriptionType. FindItemCompBySubscriptionType returns the
    /// first match, so one item per type is expected.
    /// </summary>
    public List<ShopFreeGiftComp> listItemsSubscribe;

    /// <summary>
    /// Setup runs once in Start, while the countdown handler is attached on each enable. The chest
    /// selection handler added during setup is removed in OnDestroy.
    /// </summary>
    void Start() {
        InitFreeShopItem();
    }

    private void OnEnable() {
        // Called once directly so the label is current before the next timer event arrives.
        OnTimeGetFreeChanged(GlobalTimer.timeGetFreeChestLeft);

        GlobalTimer.timeGetFreeChestLeftChanged += OnTimeGetFreeChanged;
    }

    private void OnDisable() {
        GlobalTimer.timeGetFreeChestLeftChanged -= OnTimeGetFreeChanged;
    }

    private void OnDestroy() {
        freeChestItem.OnSelectComp -= OnSelectFreeChest;
    }

    void InitFreeShopItem() {

        freeChestItem.OnSelectComp += OnSelectFreeChest;

        // For each item, shows the configured reward amount and shows notAvaiableGO when the
        // player's flag for that service is 1. In that case the item also moves to the last
        // sibling slot of freeShopContent, so taken gifts end up after the open ones. Types
        // without a case are left untouched.
        for (int i = 0; i < listItemsSubscribe.Count; ++i) {
            switch (listItemsSubscribe[i].subscriptionType) {
                case SubscritionType.Facebook:
                        listItemsSubscribe[i].lbValue.text = ConfigGlobalSetting.rewardSubscribeFB.ToString();
                        listItemsSubscribe[i].notAvaiableGO.SetActive(SGPlayersManager.PlayerMe.subscribeFB == 1);
                        if (SGPlayersManager.PlayerMe.subscribeFB == 1) {
                            listItemsSubscribe[i].transform.SetSiblingIndex(freeShopContent.transform.childCount-1);
                        }
                    break;
                case SubscritionType.YouTube:
                    listItemsSubscribe[i].lbValue.text = ConfigGlobalSetting.rewardSubscribeYouTube.ToString();
                        listItemsSubscribe[i].notAvaiableGO.SetActive(SGPlayersManager.PlayerMe.subscribeYoutube == 1);
                        if (SGPlayersManager.PlayerMe.subscribeYoutube == 1) {
                            listItemsSubscribe[i].transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                        }
                        break;
                case SubscritionType.Reddit:
                    listItemsSubscribe[i].lbValue.text = ConfigGlobalSetting.rewardSubscribeReddit.ToString();
                        listItemsSubscribe[i].notAvaiableGO.SetActive(SGPlayersManager.PlayerMe.subscribeReddit == 1);
                        if (SGPlayersManager.PlayerMe.subscribeReddit == 1) {
                            listItemsSubscribe[i].transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                        }
                        break;
                case SubscritionType.Twitter:
                    listItemsSubscribe[i].lbValue.text = ConfigGlobalSetting.rewardSubscribeTwitter.ToString();
                        listItemsSubscribe[i].notAvaiableGO.SetActive(SGPlayersManager.PlayerMe.subscribeTwitter == 1);
                        if (SGPlayersManager.PlayerMe.subscribeTwitter == 1) {
                            listItemsSubscribe[i].transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                        }
                        break;
                case SubscritionType.Discord:
                    listItemsSubscribe[i].lbValue.text = ConfigGlobalSetting.rewardSubscribeDiscord.ToString();
                        listItemsSubscribe[i].notAvaiableGO.SetActive(SGPlayersManager.PlayerMe.subscribeDiscord == 1);
                        if (SGPlayersManager.PlayerMe.subscribeDiscord == 1) {
                            listItemsSubscribe[i].transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                        }
                        break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The local flag gives an early message without a request; a SUBSCRIBED_ALREADY reply from the
    /// server shows the same text.
    /// </summary>
    public void OnClickedSubscribeFaceBook() {
        SfxController.Sound.MenuBtnTap();

        if (SGPlayersManager.PlayerMe.subscribeFB == 1) {
            UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
            return;
        }

        // The external page is opened only after a completed OK reply. Other error codes go to
        // ServerErrorHandler, and a timeout or any other state leaves the UI unchanged.
        ManualSingletonMono<SGUNet>.Instance.Request(new SubscribeFreeGiftRequest(SubscritionType.Facebook), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    // Marks the item as taken and moves it to the end, as InitFreeShopItem does
                    // for gifts already claimed.
                    var comp = FindItemCompBySubscriptionType(SubscritionType.Facebook);
                    if (comp != null) {
                        comp.notAvaiableGO.SetActive(true);
                        comp.transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                    }
                    //Open Facebook
                    ManualSingletonMono<SGFacebookAPI>.Instance.OpenFacebookPage();
                } else if(res.ErrorCode == ErrorCode.SUBSCRIBED_ALREADY) {
                    UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
            }
        });
    }

    /// <summary>
    /// Same flow as the Facebook handler for YouTube, with the page opened through
    /// Application.OpenURL.
    /// </summary>
    public void OnClickedSubscribeYouTube() {
        SfxController.Sound.MenuBtnTap();

        if (SGPlayersManager.PlayerMe.subscribeYoutube == 1) {
            UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(new SubscribeFreeGiftRequest(SubscritionType.YouTube), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    var comp = FindItemCompBySubscriptionType(SubscritionType.YouTube);
                    if (comp != null) {
                        comp.notAvaiableGO.SetActive(true);
                        comp.transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                    }
                    Application.OpenURL("http://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
                } else if (res.ErrorCode == ErrorCode.SUBSCRIBED_ALREADY) {
                    UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
            }
        });
    }

    /// <summary>
    /// Same flow as the Facebook handler for Twitter, opening the page through Application.OpenURL.
    /// </summary>
    public void OnClickedSubscribeTwitter() {
        SfxController.Sound.MenuBtnTap();

        if (SGPlayersManager.PlayerMe.subscribeTwitter == 1) {
            UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(new SubscribeFreeGiftRequest(SubscritionType.Twitter), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    var comp = FindItemCompBySubscriptionType(SubscritionType.Twitter);
                    if (comp != null) {
                        comp.notAvaiableGO.SetActive(true);
                        comp.transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                    }
                    Application.OpenURL("https://twitter.com/ExampleStudio?ref_src=twsrc%5Etfw");
                } else if (res.ErrorCode == ErrorCode.SUBSCRIBED_ALREADY) {
                    UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
            }
        });
    }

    /// <summary>
    /// Same flow as the Facebook handler for Reddit, opening the page through Application.OpenURL.
    /// </summary>
    public void OnClickedSubscribeReddit() {
        SfxController.Sound.MenuBtnTap();

        if (SGPlayersManager.PlayerMe.subscribeReddit == 1) {
            UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(new SubscribeFreeGiftRequest(SubscritionType.Reddit), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    var comp = FindItemCompBySubscriptionType(SubscritionType.Reddit);
                    if (comp != null) {
                        comp.notAvaiableGO.SetActive(true);
                        comp.transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                    }
                    Application.OpenURL("https://www.reddit.com/r/ExampleStudio/");
                } else if (res.ErrorCode == ErrorCode.SUBSCRIBED_ALREADY) {
                    UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
            }
        });
    }

    /// <summary>
    /// Same flow as the Facebook handler for Discord, opening the page through Application.OpenURL.
    /// </summary>
    public void OnClickedSubscribeDiscord() {
        SfxController.Sound.MenuBtnTap();

        if (SGPlayersManager.PlayerMe.subscribeDiscord == 1) {
            UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
            return;
        }

        ManualSingletonMono<SGUNet>.Instance.Request(new SubscribeFreeGiftRequest(SubscritionType.Discord), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                if (res.ErrorCode == ErrorCode.OK) {
                    var comp = FindItemCompBySubscriptionType(SubscritionType.Discord);
                    if (comp != null) {
                        comp.notAvaiableGO.SetActive(true);
                        comp.transform.SetSiblingIndex(freeShopContent.transform.childCount - 1);
                    }
                    Application.OpenURL("https://discord.gg/EXAMPLE");
                } else if (res.ErrorCode == ErrorCode.SUBSCRIBED_ALREADY) {
                    UISingleton<UIManager>.Instance.AddFloatingText("Subscription already taken");
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
            }
        });
    }

    /// <summary>
    /// Receives the seconds left until the free chest; zero or less shows "Free". It returns early
    /// if freeChestItem is unassigned or has been destroyed.
    /// </summary>
    void OnTimeGetFreeChanged(int timeLeft) {
        if (freeChestItem == null) {
            return;
        }
        freeChestItem.lbValue.text = timeLeft > 0 ? Utils.GetStringTimeByTotalSeconds(timeLeft) : "Free";
    }

    /// <summary>
    /// Ignores the tap while the countdown is still running. The reward flow starts for both a
    /// finished and a skipped ad; any other ad result does nothing.
    /// </summary>
    public void OnSelectFreeChest(UICommonComp comp) {
        SfxController.Sound.MenuBtnTap();

        if (GlobalTimer.timeGetFreeChestLeft > 0) {
            return;
        }
        UnityAdsManager.instance.ShowAd((ShowResult result) => {
            if (result == ShowResult.Finished || result == ShowResult.Skipped) {
                StartCoroutine(RewardFreeChest_Coroutine(result));
            }
        });
    }

    /// <summary>
    /// Waits 1.5 seconds, then requests the reward with the loading overlay shown. If the
    /// GameObject is deactivated during the wait, Unity stops the coroutine and no request is sent.
    /// </summary>
    IEnumerator RewardFreeChest_Coroutine(ShowResult result) {
        yield return new WaitForSeconds(1.5f);
        
        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.Instance.Request(new AdsGetFreeChestRequest(), (AdsGetFreeChestResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
            if (state == SGURequestUnit.State.Completed) {
                UIManager.HideLoading();

                // Recorded once so both analytics calls below report whether the server granted
                // the reward.
                bool watchSuccess = res.ErrorCode == ErrorCode.OK;

                if (res.ErrorCode == ErrorCode.OK) {
                    // An OK reply without chestReward shows no popup but still restarts the
                    // countdown label.
                    if (res.chestReward != null) {
                        ChestRewardInfo rewardInfo = new ChestRewardInfo();
                        rewardInfo.goldReward = res.chestReward.goldReward;
                        rewardInfo.items = res.chestReward.itemsReward;
                        rewardInfo.itemsRewardExp = res.chestReward.itemsExp;
                        // The popup always presents the reward as a silver chest.
                        rewardInfo.chestType = ChestType.SILVER;

                        UIManager.ShowDialog(UIDialogName.PopupOpenChest, rewardInfo);
                    }
                    // Sets the label from the time between GlobalTimer.timeServer and res.newTime.
                    freeChestItem.lbValue.text = Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer, res.newTime);
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
                if (result == ShowResult.Finished) {
                    ADAnalytic.AdsComplete(watchSuccess, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                }
                if (result == ShowResult.Skipped) {
                    ADAnalytic.AdsSkip(watchSuccess, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                }
            } else {
                // Any state other than Completed hides the overlay and logs the ad as
                // unsuccessful.
                UIManager.HideLoading();

                if (result == ShowResult.Finished) {
                    ADAnalytic.AdsComplete(false, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                }
                if (result == ShowResult.Skipped) {
                    ADAnalytic.AdsSkip(false, "rewardedVideo", UnityEngine.Analytics.AdvertisingNetwork.UnityAds);
                }
            }
        });
    }

    /// <summary>
    /// Returns null when no item has that type, and callers skip the update in that case.
    /// </summary>
    ShopFreeGiftComp FindItemCompBySubscriptionType(SubscritionType _type) {
        return listItemsSubscribe.Find(r => r.subscriptionType == _type);
    }
}
