/*
 * Drives one daily-deal tile in the shop: a buy tap opens a confirmation popup, and only when the
 * player confirms does it send the purchase to the game server. The popup is filled from the
 * tile's hidden fields, which must be set before the tap, and it carries a delegate that performs
 * the request. A successful reply marks the tile sold out, opens a chest popup when the reply has
 * chest content, and reports the spent gold and gems to analytics. An unavailable-item reply gives
 * the same floating hint as tapping the not-available overlay.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ShopDailyDealComp : MonoBehaviour {
    public Text lbTitle;
    public Text lbCategory;
    public Text lbPrice;
    public Image bg;
    public Image icon;
    public Image iconCurrency;
    /// <summary>
    /// The chest popup shown after a purchase takes its type from this field, not from the server
    /// reply.
    /// </summary>
    public ChestType chestType;
    /// <summary>
    /// Deal id sent to the server and matched against the player's daily-deal list to find the
    /// reward item id for analytics.
    /// </summary>
    public int id;
    /// <summary>
    /// Both prices are summed for the popup's price text, and each nonzero one is reported to
    /// analytics separately.
    /// </summary>
    public int gemPrice;
    public int goldPrice;
    /// <summary>
    /// Set inactive only after the server confirms a purchase.
    /// </summary>
    public ButtonInteractable btnSoldout;
    public GameObject notAvaiableGO;

    [HideInInspector]
    public string itemName;
    [HideInInspector]
    public string itemDescription;
    [HideInInspector]
    public int currentExp;
    [HideInInspector]
    public int itemMaxExp;
    [HideInInspector]
    public int itemRewardExp;
    [HideInInspector]
    public AbilityRarity itemRarity;
    [HideInInspector]
    public bool hasFrame;
    [HideInInspector]
    public bool currency;

    /// <summary>
    /// Opens the confirmation popup and logs a store click; no purchase happens here, because the
    /// server request lives in the delegate the popup invokes on confirm, so the click is logged
    /// whether or not the player buys.
    /// </summary>
    public void OnClickedBuyItem()
    {
        SfxController.Sound.MenuBtnTap();

        // The price text is the sum of both prices, so a deal with goldPrice 300 and gemPrice 0
        // shows "300"; the currency icon comes from iconCurrency.
        PopupFeatureItemInfo.FeatureItemParams featureItemParams = 
            new PopupFeatureItemInfo.FeatureItemParams(currency,
                                                       hasFrame,
                                                       itemRarity, 
                                                       currentExp, 
                                                       itemMaxExp, 
                                                       itemRewardExp, 
                                                       ScriptLocalization.UI_CONFIRM.ToUpper(), 
                                                       GoogleTranslation.TitleCase(itemName),
                                                       itemDescription,
                                                       (gemPrice + goldPrice).ToString(),
                                                       icon.sprite,
                                                       iconCurrency.sprite,
                                                       delegate {
                                                           // The second request argument is 0 when the deal has
                                                           // a positive gold price and 1 otherwise: goldPrice
                                                           // 300 gives 0, while goldPrice 0 with gemPrice 20
                                                           // gives 1.
                                                           ManualSingletonMono<SGUNet>.
                                                           Instance.
                                                           Request<BuyDailyDealResponse>(
                                                           new BuyDailyDealRequest(id,
                                                           goldPrice > 0 ? 0 : 1),
                                                           delegate (BuyDailyDealResponse res,
                                                               RALNEREX.UnityNetwork.SGURequestUnit.State state,
                                                               RALNEREX.UnityNetwork.SGURequestUnit unit) {
                                                               // States other than Completed are ignored, so a
                                                               // timeout leaves the tile unchanged and shows no
                                                               // message.
                                                               if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                                                                   if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                                                                       UnityEngine.Debug.Log("BuyDailyDeal Success!");
                                                                       UIManager.ShowMessage(
                                                                           string.Format(GoogleTranslation.TitleCase(ScriptLocalization.UI_BUY_SUCCESS), itemName),
                                                                           GoogleTranslation.TitleCase(ScriptLocalization.UI_CONGRATULATION));
                                                                       btnSoldout.IsActive = false;

                                                                       // Chest content is optional in the reply; without it
                                                                       // only the success message shows.
                                                                       if (res.chestRewardContent != null) {
                                                                           var chestRewardInfo = new ChestRewardInfo();
                                                                           chestRewardInfo.goldReward = res.chestRewardContent.goldReward;
                                                                           chestRewardInfo.items = res.chestRewardContent.itemsReward;
                                                                           chestRewardInfo.itemsRewardExp = res.chestRewardContent.itemsExp;
                                                                           chestRewardInfo.chestType = this.chestType;
                                                                           UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestRewardInfo);
                                                                       }

                                                                       int goldVal = goldPrice;
                                                                       int gemVal = gemPrice;
                                                                       int rewardItemId = 0;
                                                                       // The reward item id is looked up in the player's
                                                                       // deal list; when no entry matches the id, analytics
                                                                       // receives "0".
                                                                       var dailyDetail = SGPlayersManager.PlayerMe.dailyDeal.list.Find(x => x.id == id);
                                                                       if (dailyDetail != null) {
                                                                           rewardItemId = dailyDetail.rid;
                                                                       }
                                                                       // Each currency is reported only when its price is
                                                                       // nonzero, so a gold-only deal sends a single gold
                                                                       // spend event.
                                                                       if (goldVal != 0) {
                                                                           ADAnalytic.SpendVirtualCurrency("DailyDeal", rewardItemId.ToString(), string.Empty, "GO", "Coin", goldVal);
                                                                       }
                                                                       if (gemVal != 0) {
                                                                           ADAnalytic.SpendVirtualCurrency("DailyDeal", rewardItemId.ToString(), string.Empty, "GE", "Crypto", gemVal);
                                                                       }
                                                                   } else if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.DAILY_DEAL_ITEM_NOT_AVAIABLE) {
                                                                       // Same floating hint as OnClickedNotAvaiable,
                                                                       // anchored on this tile and naming the item's
                                                                       // rarity.
                                                                       UISingleton<UIManager>.Instance.AddFloatingText(string.Format(ScriptLocalization.UI_SHOP_FULL_UNLOCK, ADUtils.GetRarityNameLocalize((int)itemRarity)), transform);
                                                                   } else {
                                                                       // Any other error code goes to the shared server
                                                                       // error handler.
                                                                       ServerErrorHandler.HandleError(res.ErrorCode);
                                                                   }
                                                               }
                                                           },
                                                           10f,
                                                           0f);
                                                        });
        UIManager.ShowDialog(UIDialogName.PopupFeatureItemInfo, featureItemParams);

        // Lookup for the store-click event, falling back to item id 0 when the deal is not in the
        // player's list.
        int itemId = 0;
        var daily = SGPlayersManager.PlayerMe.dailyDeal.list.Find(x => x.id == id);
        if (daily != null) {
            itemId = daily.rid;
        }
        ADAnalytic.StoreItemClicked(UnityEngine.Analytics.StoreType.Soft, itemId.ToString(), itemName);
    }

    /// <summary>
    /// Shows the rarity-based unlock hint without contacting the server.
    /// </summary>
    public void OnClickedNotAvaiable() {
        UISingleton<UIManager>.Instance.AddFloatingText(string.Format(ScriptLocalization.UI_SHOP_FULL_UNLOCK, ADUtils.GetRarityNameLocalize((int)itemRarity)), transform);
    }
}
