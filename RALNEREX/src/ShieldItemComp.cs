/*
 * Buys a shield from the shop entry it sits on: a tap checks the player's local gold and gem
 * against this entry's prices, then sends a purchase request and, when the server confirms, shows
 * a success message and turns on this item's cooldown label and border.
 */
using System;



using I2.Loc;

using RALNEREX.UnityNetwork;

using UnityEngine;

using UnityEngine.UI;



public class ShieldItemComp : MonoBehaviour

{

    public GameObject borderCooldown;

    public Text lbTitle, lbPriceGold, lbPriceGem, lbCooldown;

    public Image icon;

    [HideInInspector]

    public string itemId;

    [HideInInspector]

    public int goldPrice;

    [HideInInspector]

    public int gemPrice;



    #region EventHandler

    public void OnClickedItem()

    {

        SfxController.Sound.MenuBtnTap();

        // The two prices are checked separately, gold first, so a gold shortfall is reported even
        // when gems are short too.
        if (SGPlayersManager.PlayerMe.Property.Gold < goldPrice)

        {

            UIManager.ShowMessage(ScriptLocalization.UI_NOT_ENOUGH_GOLD);

            return;

        }

        if (SGPlayersManager.PlayerMe.Property.Gem < gemPrice)

        {

            UIManager.ShowMessage(ScriptLocalization.UI_NOT_ENOUGH_GEM);

            return;

        }

        ManualSingletonMono<SGUNet>.Instance.Request<BuyShieldResponse>(new BuyShieldRequest(itemId), (res, state, unit) =>

        {

            if (state == SGURequestUnit.State.Completed)

            {

                if (res.ErrorCode == ErrorCode.OK)

                {

                    UIManager.ShowMessage(ScriptLocalization.SHOP_BUY_SHIELD_SUCCESS, ScriptLocalization.UI_CONGRATULATION);

                    if (res.itemShieldCooldown != null && res.itemShieldCooldown.ContainsKey(itemId))

                    {

                        // The cooldown end arrives as text and is read with DateTime.Parse, which
                        // throws on text it cannot read; the seconds left are measured against
                        // GlobalTimer.timeServer rather than the device clock.
                        string str = res.itemShieldCooldown[itemId];

                        DateTime validDateTime = System.DateTime.Parse(str);

                        int totalSeconds = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, validDateTime);



                        lbCooldown.text = string.Format(ScriptLocalization.SHOP_AVAILABLE_IN + "\n{0}", Utils.GetStringTimeByTotalSeconds(totalSeconds, true));

                        lbCooldown.gameObject.SetActive(true);

                        borderCooldown.SetActive(true);

                    }

                }

                else

                {

                    ServerErrorHandler.HandleError(res.ErrorCode);

                }

            }

            else if (state == SGURequestUnit.State.Requesting)

            {

                Debug.LogWarning("Buy Booster processing...");

            }

        }, 10);

    }

    #endregion

}
