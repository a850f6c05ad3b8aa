/*
 * Fills the special-offer popup from a player offer found by the id in the dialog parameter, then
 * drives a two-step purchase. Shown looks up the offer and sets its title, description, price and
 * image. It parses the offer's CustomData JSON into reward data and writes one row per reward into
 * reusable child slots under itemContent. It also starts a once-per-second countdown that closes
 * the dialog at zero. On Buy, the server validates the offer before the store purchase starts; a
 * completed purchase is confirmed only after a later server reward request succeeds.
 */
using System.Collections;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.Json;

/// <summary>
/// Rows are pooled as children of itemContent: each Shown fills slots from index 0 and hides any
/// left over, so the same object can be reshown for another offer.
/// </summary>
public class PopupSpecialOffer : UIDialog
{
    public Text lbTitle;
    public Text lbTitleDiscount;
    public Text lbTitleLimit;
    public Text lbDescription;
    public Text lbPrice;
    public Text lbTimeExpired;
    public RawImage rawImage;
    public GameObject loading;
    public GameObject itemContent;
    /// <summary>
    /// Template cloned under itemContent when the existing children run out of slots.
    /// </summary>
    public SpecialOfferItemComp itemComp;

    /// <summary>
    /// Set in Shown; the countdown and both purchase steps read offerId and timeLeft from it.
    /// </summary>
    PopupSpecialOfferParam param;

    /// <summary>
    /// Numeric store price captured in Shown and reported when a transaction starts.
    /// </summary>
    float priceLocalized;

    public override void Init()
    {
        base.Init();
    }

    public override void Shown()
    {
        base.Shown();
        if (this.Parameter == null)
        {
            Debug.LogError("Missing Parameter <PopupSpecialOfferParam>");
            // A missing parameter closes the dialog through a tiny-delay Invoke, so the close
            // happens after Shown returns instead of inside it.
            Invoke(nameof(InvokeHideDialog), 0.0001f);
            return;
        }
        param = (PopupSpecialOfferParam)this.Parameter;
        var product = SGPlayersManager.PlayerMe.GetAvaiableSpecialOfferById(param.offerId);
        if (product == null)
        {
            // An offer id that no longer resolves to an available offer closes the dialog the same
            // deferred way.
            Invoke(nameof(InvokeHideDialog), 0.0001f);
            return;
        }

        lbDescription.text = product.Description;
        // Zero initial delay means the first tick runs right away and already decrements timeLeft:
        // a timeLeft of 10 first shows 9.
        InvokeRepeating(nameof(InvokeTickPerSec), 0, 1f);

        var packageInfo = SGConfigManager.configSpecialOfferReward.GetConfigByPackageId(product.ItemId);
        // Falls back to a fixed title when the package id has no reward config.
        lbTitle.text = packageInfo != null ? packageInfo.title.ToUpper() : "Special Offer";

        rawImage.gameObject.SetActive(false);
        loading.SetActive(true);
        // The image URL gets a "_popup" suffix; the spinner stays until the callback, and on a
        // null texture the image stays hidden with only the spinner removed.
        SGResourceManager.Instance.LoadTextureByImageUrl(product.ItemImageUrl + "_popup", (Texture tex) =>
        {
            loading.SetActive(false);
            if (tex != null)
            {
                rawImage.texture = tex;
                rawImage.gameObject.SetActive(true);
            }
        });

        // Next free slot index under itemContent; each Load*Comp call fills slot idx and advances
        // it.
        var idx = 0;
        // Every reward field below comes from this JSON in the offer's CustomData.
        var rewardData = JsonWrapper.DeserializeObject<PFSpecialOfferRewardData>(product.CustomData);

        lbTitleDiscount.text = rewardData.titleDiscount;
        // The limit label is the two titleLimit parts joined with no separator, or empty when
        // titleLimit is absent.
        lbTitleLimit.text = rewardData.titleLimit != null ? $"{rewardData.titleLimit.k}{rewardData.titleLimit.v}" : string.Empty;
        // Price text and numeric price both come from the store product metadata keyed by
        // rewardData.productId, not by the offer id.
        lbPrice.text = PurchaseManager.StoreController.products.WithID(rewardData.productId).metadata.localizedPriceString;
        priceLocalized = (float)PurchaseManager.StoreController.products.WithID(rewardData.productId).metadata.localizedPrice;

        #region Fill data info item

        // The order of these checks fixes the display order: chest first, then currencies, items,
        // characters, boosters and shield last.
        if (!string.IsNullOrEmpty(rewardData.chest))
        {
            LoadCommonRewardComp(ref idx, ADSharedUtils.GetChestNameById(rewardData.chest), "x1", SGResourceManager.LoadIconChestByID(rewardData.chest));
        }

        if (rewardData.gemReward > 0)
        {
            LoadCommonRewardComp(ref idx, "Sack of Cryptos", $"x{rewardData.gemReward}", SGResourceManager.GetCommonIcon("Gem_Pack6"), SGResourceManager.GetCommonIcon("bg_epic_special"), SGResourceManager.GetCommonIcon("sp_gem"));
        }

        if (rewardData.goldReward > 0)
        {
            LoadCommonRewardComp(ref idx, "Bucket of Gold", $"x{rewardData.goldReward}", SGResourceManager.GetCommonIcon("Gold_Pack3"), SGResourceManager.GetCommonIcon("bg_ultimate_special"), SGResourceManager.GetCommonIcon("sp_gold"));
        }

        if (rewardData.materialReward > 0)
        {
            LoadCommonRewardComp(ref idx, "Bucket of Material", $"x{rewardData.materialReward}", SGResourceManager.GetCommonIcon("sp_material1"), SGResourceManager.GetCommonIcon("bg_immortal_special"), SGResourceManager.GetCommonIcon("sp_material1"));
        }

        if (rewardData.battlePass > 0)
        {
            LoadCommonRewardComp(ref idx, "Battle Pass", $"x{rewardData.battlePass}", SGResourceManager.GetCommonIcon("sp_battle_pass"), SGResourceManager.GetCommonIcon("bg_legendary_special"), SGResourceManager.GetCommonIcon("sp_battle_pass"));
        }

        if (rewardData.towerKeyReward > 0)
        {
            LoadCommonRewardComp(ref idx, "Tower Key", $"x{rewardData.towerKeyReward}", SGResourceManager.GetCommonIcon("sp_towerkey"), SGResourceManager.GetCommonIcon("bg_common_special"), SGResourceManager.GetCommonIcon("sp_towerkey"));
        }

        if (rewardData.equipments != null && rewardData.equipments.Count > 0)
        {
            // The fixed equipment list and the random equipment reward each get their own row, so
            // both can appear together.
            LoadEquipmentsComp(ref idx, SGResourceManager.GetIconChestByType(ChestType.LEGENDARY), rewardData);
        }
        
        if (rewardData.randomEquipment != null && rewardData.randomEquipment.quantity > 0)
        {
            LoadEquipmentsComp(ref idx, SGResourceManager.GetIconChestByType(ChestType.LEGENDARY), rewardData, true);
        }

        if (rewardData.abilities != null && rewardData.abilities.Count > 0)
        {
            LoadAbilitiesComp(ref idx, SGResourceManager.GetCommonIcon("sp_ability"), rewardData);
        }
        
        if (rewardData.randomAbility != null && rewardData.randomAbility.quantity > 0)
        {
            LoadAbilitiesComp(ref idx, SGResourceManager.GetIconChestByType(ChestType.LEGENDARY), rewardData, true);
        }

        // A character id of 0 counts as no character, and the row is skipped when the config has
        // no entry for the id.
        if (rewardData.characterID != null && rewardData.characterID.id != 0)
        {
            var configChar = SGConfigManager.configCharacter.GetCharacterByID(rewardData.characterID.id);
            if (configChar != null)
            {
                LoadCommonRewardComp(ref idx, configChar.displayName, $"+{rewardData.characterID.exp} exp", SGResourceManager.GetCharacterIcon(configChar.avatar));
            }
        }

        if (rewardData.randomCharacter != null && rewardData.randomCharacter.stack > 0)
        {
            LoadCharactersComp(ref idx, SGResourceManager.GetIconChestByType(ChestType.EPIC), rewardData);
        }

        if (rewardData.goldBooster > 0)
        {
            // The booster value is divided by 24 to show days, so 48 shows "2days boost"; the
            // shield below is shown in hours undivided.
            LoadCommonRewardComp(ref idx, "Victory Gold Boost", $"{rewardData.goldBooster / 24}days boost", SGResourceManager.GetCommonIcon("Booster_Pack1"), SGResourceManager.GetCommonIcon("bg_common_special"));
        }

        if (rewardData.expBooster > 0)
        {
            LoadCommonRewardComp(ref idx, "Victory Exp Boost", $"{rewardData.expBooster / 24}days boost", SGResourceManager.GetCommonIcon("Booster_Pack2"), SGResourceManager.GetCommonIcon("bg_common_special"));
        }

        if (rewardData.chestBooster > 0)
        {
            LoadCommonRewardComp(ref idx, "Chest Speed Up", $"{rewardData.chestBooster / 24}days boost", SGResourceManager.GetCommonIcon("Booster_Pack3"), SGResourceManager.GetCommonIcon("bg_common_special"));
        }

        if (rewardData.towerKeyUnlimited > 0)
        {
            LoadCommonRewardComp(ref idx, "Tower Key Unlimited", $"{rewardData.towerKeyUnlimited / 24}days boost", SGResourceManager.GetCommonIcon("sp_towerkey"), SGResourceManager.GetCommonIcon("bg_common_special"));
        }

        if (rewardData.shield > 0)
        {
            LoadCommonRewardComp(ref idx, "Shield", $"{rewardData.shield}hours", SGResourceManager.GetCommonIcon("sp_shield_hour"), SGResourceManager.GetCommonIcon("bg_common_special"));
        }


        // Hides slots left over from an earlier, longer fill. With 7 children and 4 rewards, idx
        // is 4 and children 4 to 6 are deactivated.
        for (int i = idx; i < itemContent.transform.childCount; i++)
        {
            itemContent.transform.GetChild(i).gameObject.SetActive(false);
        }

        #endregion
    }

    private void InvokeHideDialog()
    {
        CloseDialog();
    }

    public override void Hidden()
    {
        base.Hidden();
    }

    /// <summary>
    /// Stops the countdown when the popup is disabled, so ticks do not keep running while it is
    /// hidden.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke(nameof(InvokeTickPerSec));
    }

    /// <summary>
    /// Reuses the child at idx if one exists, otherwise clones the itemComp template under
    /// itemContent. A null bg leaves the slot's current background unchanged, so a reused slot
    /// keeps its earlier sprite. The small icon is shown only when vcIcon is given.
    /// </summary>
    private void LoadCommonRewardComp(ref int idx, string title, string val, Sprite icon, Sprite bg = null, Sprite vcIcon = null)
    {
        SpecialOfferItemComp item = null;
        if (idx < itemContent.transform.childCount)
        {
            item = itemContent.transform.GetChild(idx).GetComponent<SpecialOfferItemComp>();
        }
        else
        {
            GameObject go = SGGameObjectUtils.LoadGameObject(itemContent.transform, itemComp.gameObject);
            item = go.GetComponent<SpecialOfferItemComp>();
        }
        if (bg != null)
        {
            item.bg.sprite = bg;
        }

        if (vcIcon != null)
        {
            item.iconVC.sprite = vcIcon;
        }
        item.iconVC.gameObject.SetActive(vcIcon != null);
        item.LoadCommonComp(title, val, icon, null);
        item.gameObject.SetActive(true);
        idx++;
    }

    /// <summary>
    /// Same slot reuse as the common row; the item component builds the equipment row from the
    /// whole reward data, and isRandom picks the random variant.
    /// </summary>
    private void LoadEquipmentsComp(ref int idx, Sprite icon, PFSpecialOfferRewardData rewardData, bool isRandom = false)
    {
        SpecialOfferItemComp item = null;
        if (idx < itemContent.transform.childCount)
        {
            item = itemContent.transform.GetChild(idx).GetComponent<SpecialOfferItemComp>();
        }
        else
        {
            GameObject go = SGGameObjectUtils.LoadGameObject(itemContent.transform, itemComp.gameObject);
            item = go.GetComponent<SpecialOfferItemComp>();
        }
        item.LoadEquipmentComp(icon, rewardData, isRandom);
        item.gameObject.SetActive(true);
        idx++;
    }

    /// <summary>
    /// Same slot reuse; the item component builds the ability row from the reward data, with
    /// isRandom choosing the random variant.
    /// </summary>
    private void LoadAbilitiesComp(ref int idx, Sprite icon, PFSpecialOfferRewardData rewardData, bool isRandom = false)
    {
        SpecialOfferItemComp item = null;
        if (idx < itemContent.transform.childCount)
        {
            item = itemContent.transform.GetChild(idx).GetComponent<SpecialOfferItemComp>();
        }
        else
        {
            GameObject go = SGGameObjectUtils.LoadGameObject(itemContent.transform, itemComp.gameObject);
            item = go.GetComponent<SpecialOfferItemComp>();
        }
        item.LoadAbilityComp(icon, rewardData, isRandom);
        item.gameObject.SetActive(true);
        idx++;
    }

    /// <summary>
    /// Same slot reuse; the item component builds the random-character row from the reward data.
    /// </summary>
    private void LoadCharactersComp(ref int idx, Sprite icon, PFSpecialOfferRewardData rewardData)
    {
        SpecialOfferItemComp item = null;
        if (idx < itemContent.transform.childCount)
        {
            item = itemContent.transform.GetChild(idx).GetComponent<SpecialOfferItemComp>();
        }
        else
        {
            GameObject go = SGGameObjectUtils.LoadGameObject(itemContent.transform, itemComp.gameObject);
            item = go.GetComponent<SpecialOfferItemComp>();
        }
        item.LoadCharacterComp(icon, rewardData);
        item.gameObject.SetActive(true);
        idx++;
    }

    /// <summary>
    /// Runs every second from Shown. It decrements timeLeft, shows it as a time string or "--", and
    /// closes the dialog once it reaches 0 or below.
    /// </summary>
    private void InvokeTickPerSec()
    {
        param.timeLeft--;
        lbTimeExpired.text = param.timeLeft > 0 ? Utils.GetStringTimeByTotalSeconds(param.timeLeft) : "--";
        if (param.timeLeft <= 0) {
            CloseDialog();
            return;
        }
    }

    #region BUTTON ON CLICK

    /// <summary>
    /// First step of buying: the server must validate the offer id before the store purchase is
    /// started.
    /// </summary>
    public void OnClickedBuy()
    {
        SfxController.Sound.MenuBtnTap();

        UIManager.ShowLoading();
        SGUNet.Instance.Request(new ValidateSpecialOfferRequest(param.offerId), (ValidateSpecialOfferResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) =>
        {
            // The loading overlay shown above is hidden on Completed or Timeout; the Requesting
            // state only logs.
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                {
                    OnValidateSuccess();
                }
                else
                {
                    // Any non-OK validation code stops the flow here and shows the numeric code.
                    UIManager.ShowMessage($"Purchase Error! ErrorCode = {(int)res.ErrorCode}");
                }
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting)
            {
                Debug.LogWarning("Purchase processing...");
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout)
            {
                UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                UIManager.HideLoading();
            }
        });
    }

    /// <summary>
    /// Second step: logs the transaction start with the price captured in Shown, then buys the
    /// store product by the offer id.
    /// </summary>
    private void OnValidateSuccess() {
        var offerId = param != null ? param.offerId : string.Empty;
        ADAnalytic.TransactionStart("offer", priceLocalized, offerId, SGPlayersManager.PlayerMe.Level);
        PurchaseManager.Instance.BuyProductID(param.offerId, (PurchaseUnit res) =>
        {
            // INCOMPLETE callbacks are ignored; the flow continues on a later callback with a
            // final state.
            if (res.purchaseState == PurchaseState.INCOMPLETE)
            {
                Debug.Log("Purchase still in progress");
                return;
            }

            // A non-success error code counts as failure even when the state is not FAILED, so the
            // completed branch runs only with a success code.
            if (res.purchaseState == PurchaseState.FAILED || res.errorCode != PlayFab.PlayFabErrorCode.Success)
            {
                UIManager.ShowMessage($"Purchase Failed! ErrorCode = {(int)res.errorCode}");
            }
            else if (res.purchaseState == PurchaseState.COMPLETED)
            {
                // The store purchase is confirmed and logged as an IAP only if the server reward
                // request succeeds; on failure or timeout it stays pending.
                StartCoroutine(RequestRewardSpecialOffer((success) =>
                {
                    if (success) {
                        PurchaseManager.Instance.ConfirmPendingPurchase(res.product);
                        ADAnalytic.IAPPurchased("offer", (float)res.product.metadata.localizedPrice, res.product.definition.id, SGPlayersManager.PlayerMe.Level, res.product.transactionID);
                    }
                }));
            }
        });
    }

    /// <summary>
    /// Shows loading and waits one second, then asks the server to grant the offer reward. The
    /// callback gets true only on an OK response; a non-OK code or a timeout gives false.
    /// </summary>
    private IEnumerator RequestRewardSpecialOffer(System.Action<bool> callback)
    {
        UIManager.ShowLoading();
        yield return new WaitForSeconds(1);
        SGUNet.Instance.Request(new RewardSpecialOfferRequest(), (RewardSpecialOfferResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) =>
        {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                {
                    UIManager.ShowMessage("Thank you for your purchase!", "Purchase Success");
                    // The callback runs before the chest popup opens and before this dialog
                    // closes.
                    callback?.Invoke(true);
                    // Chest contents in the response are copied into a ChestRewardInfo and shown
                    // in the open-chest dialog.
                    if (res.chestRewardContent != null)
                    {
                        var chestReward = new ChestRewardInfo();
                        chestReward.goldReward = res.chestRewardContent.goldReward;
                        chestReward.items = res.chestRewardContent.itemsReward;
                        chestReward.itemsRewardExp = res.chestRewardContent.itemsExp;
                        chestReward.chestType = (ChestType)res.chestRewardContent.chestType;
                        UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestReward);
                    }
                    // Hides the special-offer menu's viewport if that menu exists.
                    if (MenuSpecialOffer.instance != null)
                    {
                        MenuSpecialOffer.instance.viewPort.SetActive(false);
                    }
                    CloseDialog();
                }
                else
                {
                    callback?.Invoke(false);
                }
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Requesting)
            {
                Debug.LogWarning("Purchase processing...");
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout)
            {
                UIManager.HideLoading();
                UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                callback?.Invoke(false);
            }
        });
    }
    #endregion
}
