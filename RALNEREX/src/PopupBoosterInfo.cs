/*
 * Booster detail and purchase dialog. Shown reads a BoosterInfoParam, looks up the booster config,
 * fills in the title, description, duration, price and currency icon, and logs a store click.
 * OnClickedBuy checks the player's gold and gem against both prices, then sends a
 * BuyBoosterRequest through SGUNet with a 10 second timeout. On success it shows a message that
 * closes the dialog, starts the shop item's expiry countdown, applies any chest speed-up booster
 * and logs the currency spent.
 */
using PlayFab;
using PlayFab.Json;
using System;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class PopupBoosterInfo : UIDialog
{
    //-------------------------------------------------------
    // PUBLIC VARIABLES
    //-------------------------------------------------------
    public Text lbBoosterTimeValid, lbTitle, lbDescription, lbPrice;
    public Image iconBooster, iconVirtualCurrency;
    public ButtonInteractable btnBuy;

    //-------------------------------------------------------
    // PRIVATE VARIABLES
    //-------------------------------------------------------
    private BoosterInfoParam infoParam;

    //-------------------------------------------------------       
    // PUBLIC METHODS        
    //------------------------------------------------------- 
    public override void Init()
    {
        base.Init();
    }

    public override void Shown()
    {
        base.Shown();

        // The cast assumes a BoosterInfoParam was passed; if the config lookup fails, the labels
        // keep their previous values.
        infoParam = (BoosterInfoParam)Parameter;
        ConfigBoosterShopRecord configBooster = SGConfigManager.configBooster.GetConfigById(infoParam.itemId);
        if (configBooster != null)
        {
            lbTitle.text = I2.Loc.LocalizationManager.GetLocalizeWithName(configBooster.title);
            lbDescription.text = I2.Loc.LocalizationManager.GetLocalizeWithDesc(configBooster.title);
            // 24 hours or more is shown in days, for example 48 gives "2 Days"; anything less is
            // shown in hours, for example 23 gives "23 Hours".
            string boosterTimeValid = configBooster.timeExpiredByHour >= 24
                ? string.Format("{0} Days", configBooster.timeExpiredByHour / 24)
                : string.Format("{0} Hours", configBooster.timeExpiredByHour);
            // A gem price above zero takes priority for both the price label and the currency
            // icon; otherwise the gold price is shown.
            int price = infoParam.gemPrice > 0 ? infoParam.gemPrice : infoParam.goldPrice;
            lbPrice.text = price.ToString();
            lbBoosterTimeValid.text = boosterTimeValid;
            iconBooster.sprite = SGResourceManager.GetCommonIcon(configBooster.icon);
            iconVirtualCurrency.sprite = SGResourceManager.GetCommonIcon(infoParam.gemPrice > 0 ? "sp_gem" : "sp_gold");

            ADAnalytic.StoreItemClicked(UnityEngine.Analytics.StoreType.Soft, infoParam.itemId, configBooster.title);
        }
    }

    public override void Hidden()
    {
        base.Hidden();
    }

    //-------------------------------------------------------    
    // EVENT HANDLERS 
    //------------------------------------------------------- 
    public void OnClickedBuy()
    {
        SfxController.Sound.MenuBtnTap();

        // Both balances are checked, so an item priced in gold and gem needs both to be
        // affordable.
        if (SGPlayersManager.PlayerMe.Property.Gold < infoParam.goldPrice)
        {
            UIManager.ShowMessage(I2.Loc.ScriptLocalization.ERROR_CODE_200);
            return;
        }

        if (SGPlayersManager.PlayerMe.Property.Gem < infoParam.gemPrice)
        {
            UIManager.ShowMessage(I2.Loc.ScriptLocalization.ERROR_CODE_201);
            return;
        }

        // The amount is captured before the request and reported to analytics on success.
        int balanceChanged = infoParam.gemPrice > 0 ? infoParam.gemPrice : infoParam.goldPrice;
        ManualSingletonMono<SGUNet>.Instance.Request<BuyBoosterResponse>
        (new BuyBoosterRequest(infoParam.itemId),
        (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    UIManager.ShowMessage("Buy Booster Success!", "Congratulation",
                    delegate (MessageBox.DialogResult cb)
                    {
                        CloseDialog();
                        return true;
                    });

                    // Turns the server's expiry timestamp for this item into seconds left. For
                    // example, an expiry two hours after GlobalTimer.timeServer gives 7200
                    // seconds, which starts the shop item's countdown.
                    if (res.boosterTimeExpired != null && res.boosterTimeExpired.ContainsKey(infoParam.itemId))
                    {
                        var expiredBoosterCustomData = res.boosterTimeExpired[infoParam.itemId];
                        var expiredDateTime = DateTime.Parse(expiredBoosterCustomData.timeExpiredByHour);
                        int boosterTimeExpired = (int)(expiredDateTime - GlobalTimer.timeServer).TotalSeconds;

                        infoParam.itemCompRef.lbTimeExpired.gameObject.SetActive(true);
                        infoParam.itemCompRef.Show(boosterTimeExpired);
                    }

                    // Scans every booster returned, not just the one bought; only the first
                    // CHEST_SPEED_UP entry is applied.
                    foreach (var item in res.boosterTimeExpired)
                    {
                        ConfigBoosterShopRecord configBooster = SGConfigManager.configBooster.GetConfigById(item.Key);
                        if (configBooster.type.Equals("CHEST_SPEED_UP"))
                        {
                            // Change chest open time
                            if (GlobalTimer.timeOpenChestRemaining > 0)
                            {
                                // Scales the running chest timer and rounds it up. For example,
                                // 601 seconds with a value of 0.5 gives 300.5, which becomes 301;
                                // a timer at zero or below is left alone.
                                GlobalTimer.timeOpenChestRemaining =
                                    Mathf.CeilToInt(GlobalTimer.timeOpenChestRemaining * configBooster.value);
                            }
                            // Tints every chest slot button green to mark the speed-up.
                            for (int i = 0; i < MainMenuUI.instance.chestSlots.Count; i++)
                            {
                                MainMenuUI.instance.chestSlots[i].Btn.image.color = Color.green;
                            }

                            break;
                        }
                    }

                    // Gem purchases are reported as GE/Crypto and gold purchases as GO/Coin.
                    string cartType = infoParam.gemPrice > 0 ? "GE" : "GO";
                    string currency = infoParam.gemPrice > 0 ? "Crypto" : "Coin";
                    var fitemConfig = SGConfigManager.configBooster.GetConfigById(infoParam.itemId);
                    if (fitemConfig != null)
                    {
                        ADAnalytic.SpendVirtualCurrency("Buy Booster", infoParam.itemId, fitemConfig.title,
                            cartType, currency, balanceChanged);
                    }
                }
                else
                {
                    // A completed request with any error code other than OK goes to the shared
                    // server error handler.
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Requesting)
            {
                // The Requesting state is only logged; states other than Completed and Requesting
                // are not handled here.
                Debug.LogWarning("Buy Booster processing...");
            }
        },
        timeOut: 10f);
    }
}
