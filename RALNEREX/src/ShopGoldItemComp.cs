/*
 * Buys gold with gems through the game server. A tap logs a store click, checks the local gem
 * balance, and opens a confirmation popup whose buy action sends the gold request. The reply path
 * shows a success or error message and, on success, reports the gem spend to analytics. The
 * popup's text and icons are fixed for gold; only the price and reward value come from the tile's
 * fields.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldItemComp : MonoBehaviour {
    public Text lbTitle;
    public Text lbPrice;
    public Text lbGoldReward;
    public Image icon;

    [HideInInspector]
    public int itemId;
    [HideInInspector]
    public int gemPrice;
    [HideInInspector]
    public int rewardValue;

    public void OnClickedItem()
    {
        SfxController.Sound.MenuBtnTap();

        // The click is logged before the balance check, so it is recorded even when the player
        // cannot afford the pack; a missing config skips only this event.
        var config = SGConfigManager.configGoldShop.GetConfigById(itemId);
        if (config != null) {
            ADAnalytic.StoreItemClicked(UnityEngine.Analytics.StoreType.Soft, itemId.ToString(), config.title);
        }

        // Local gate only: with 40 gems and a gemPrice of 50 the not-enough-gems message shows and
        // no popup opens, while an equal balance passes.
        if (SGPlayersManager.PlayerMe.Property.Gem < gemPrice) {
            UIManager.ShowMessage(GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_NOT_ENOUGH_GEM));
            return;
        }

        // mo popup xac nhan mua gold
        PopupFeatureItemInfo.FeatureItemParams featureItemParams =
            new PopupFeatureItemInfo.FeatureItemParams {
                ItemName = GoogleTranslation.TitleCase(ScriptLocalization.SHOP_GOLD),
                HasFrame = true,
                ItemRarity = AbilityRarity.Ultimate,
                ItemSprite = SGResourceManager.GetCommonIcon("sp_gold"),
                ItemPriceSprite = SGResourceManager.GetCommonIcon("sp_gem"),
                RewardValue = rewardValue,
                ItemPrice = gemPrice.ToString(),
                ItemDescription = GoogleTranslation.UppercaseFirst(LocalizationManager.GetLocalizeWithDesc("shop_gold")),
                Currency = true,
                Caption = GoogleTranslation.TitleCase(ScriptLocalization.UI_CONFIRM),
                OnClickBuyAction = delegate {
                            // Runs when the popup's buy action fires; the request carries only
                            // itemId, so gemPrice is used only for display, the local check and
                            // the analytics amount.
                            ManualSingletonMono<SGUNet>.
                            Instance.
                            Request<BuyGoldResponse>(
                            new BuyGoldRequest(itemId),
                            delegate (BuyGoldResponse res,
                                RALNEREX.UnityNetwork.SGURequestUnit.State state,
                                RALNEREX.UnityNetwork.SGURequestUnit unit) {
                                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                                    if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.NO_ERROR) {
                                        UIManager.ShowMessage(
                                            string.Format(GoogleTranslation.TitleCase(ScriptLocalization.UI_BUY_SUCCESS), GoogleTranslation.TitleCase(ScriptLocalization.SHOP_GOLD)),
                                            GoogleTranslation.TitleCase(ScriptLocalization.UI_CONGRATULATION));

                                        var configCurr = SGConfigManager.configGoldShop.GetConfigById(itemId);
                                        if (configCurr != null) {
                                            // The spend event uses the tile's gemPrice and is
                                            // skipped when no config record matches the id.
                                            ADAnalytic.SpendVirtualCurrency("Buy Gold", itemId.ToString(), configCurr.title, "GE", "Crypto", gemPrice);
                                        }
                                    } else {
                                        // Error replies show the localized buy-error text with the
                                        // numeric error code appended.
                                        UIManager.ShowMessage(string.Format(GoogleTranslation.TitleCase(ScriptLocalization.UI_BUY_ERROR), GoogleTranslation.TitleCase(ScriptLocalization.SHOP_GOLD)) + (int)res.ErrorCode);
                                    }
                                } else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting) {
                                    // Requesting is only logged; a timeout or any other state gets
                                    // no handling in this callback.
                                    UnityEngine.Debug.LogWarning("Buy Gold processing...");
                                }
                            },
                            10f,
                            0f);
                                    }
            };

        UIManager.ShowDialog(UIDialogName.PopupFeatureItemInfo, featureItemParams);
    }
}
