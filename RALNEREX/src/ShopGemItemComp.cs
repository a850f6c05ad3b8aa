/*
 * Sells a gem pack through the in-app purchase manager. A tap starts the store purchase, and a
 * completed result is confirmed, after which the configured gem reward is added to the player's
 * local balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGemItemComp : MonoBehaviour {
    public Text lbTitle;
    public Text lbPrice;
    public Text lbGemReward;
    public Image icon;

    [HideInInspector]
    public string itemId;
    [HideInInspector]
    public float priceLocalized;

    public void OnClickedItem()
    {
        SfxController.Sound.MenuBtnTap();
        ADAnalytic.TransactionStart("currency", priceLocalized, itemId, SGPlayersManager.PlayerMe.Level);
        ManualSingletonMono<PurchaseManager>.
            Instance.BuyProductID(itemId, delegate (PurchaseUnit res) {
                if (res.purchaseState == PurchaseState.INCOMPLETE) {
                    UnityEngine.Debug.Log("Purchase still in progress");
                } else if (res.purchaseState == PurchaseState.FAILED || res.errorCode != PlayFab.PlayFabErrorCode.Success) {
                    UIManager.ShowMessage("Purchase Failed! ErrorCode = " + (int)res.errorCode);
                } else if (res.purchaseState == PurchaseState.COMPLETED) {
                    ManualSingletonMono<PurchaseManager>.
                        Instance.ConfirmPendingPurchase(res.product);
                    // The gem amount comes from the gem shop config keyed by the purchased product
                    // id; if no record matches, the purchase is still confirmed and thanked but no
                    // gems are added.
                    ConfigGemShopRecord config = SGConfigManager.configGemShop.GetConfigById(res.product.definition.id);
                    if (config != null) {
                        SGPlayersManager.PlayerMe.Property.Gem += config.gemReward;
                    }
                    UIManager.ShowMessage("Thank you for your purchase!");
                    ADAnalytic.IAPPurchased("crypto", (float)res.product.metadata.localizedPrice, res.product.definition.id, SGPlayersManager.PlayerMe.Level, res.product.transactionID);
                }
            });
    }
}
