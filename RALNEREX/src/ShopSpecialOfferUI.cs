/*
 * Rebuilds the special offers tab every time it is enabled: special offers, then the level pack,
 * then the tier pack. Special offers are cloned entries under content, while the level and tier
 * packs are single template objects filled in place and shown or hidden. While enabled, a
 * repeating invoke ticks the countdowns on active children once a second. Reward success events
 * from the player hide the matching entry. Every subscription made in OnEnable is removed in
 * OnDisable.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class ShopSpecialOfferUI : MonoBehaviour
{
    public GameObject content;
    public Text lbEmptyOffer;
    public ShopSpecialOfferItemComp specialOfferItemPrefab;
    public ShopOfferItemComp tierPackItemPrefab;
    public ShopOfferItemComp levelPackItemPrefab;

    void Awake()
    {
        // All three templates start hidden. The special offer template only serves as a clone
        // source, while the tier and level templates are shown again by their loaders when data
        // exists.
        specialOfferItemPrefab.gameObject.SetActive(false);
        tierPackItemPrefab.gameObject.SetActive(false);
        levelPackItemPrefab.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // The empty label is computed only after all three loaders run, so it reflects their final
        // visibility.
        LoadSpecialOfferItem();
        LoadLevelPackItem();
        LoadTierPackItem();

        // The method is named by string here and again in CancelInvoke, so renaming
        // InvokeTickPerSec breaks both calls. The first tick comes after 1 second, then one every
        // second.
        InvokeRepeating("InvokeTickPerSec", 1f, 1f);

        // Unity alternates OnEnable and OnDisable, so each handler is attached once per enabled
        // period.
        SGPlayersManager.PlayerMe.OnRewardTierPackSuccess += OnRewardTierPackSuccess;
        SGPlayersManager.PlayerMe.OnRewardSpecialOfferSuccess += OnRewardSpecialOfferSuccess;
        SGPlayersManager.PlayerMe.OnRewardLevelPackSuccess += OnRewardLevelPackSuccess;

        ADAnalytic.StoreOpened(UnityEngine.Analytics.StoreType.Soft, "special_offer");

        lbEmptyOffer.gameObject.SetActive(!HasAnyOfferCompActive());
    }

    void OnDisable()
    {
        CancelInvoke("InvokeTickPerSec");
        SGPlayersManager.PlayerMe.OnRewardTierPackSuccess -= OnRewardTierPackSuccess;
        SGPlayersManager.PlayerMe.OnRewardSpecialOfferSuccess -= OnRewardSpecialOfferSuccess;
        SGPlayersManager.PlayerMe.OnRewardLevelPackSuccess -= OnRewardLevelPackSuccess;
    }

    /// <summary>
    /// Load tier pack item
    /// </summary>
    private void LoadTierPackItem()
    {
        PFUserTierPack tierPack = SGPlayersManager.PlayerMe.GetAvaiableTierPack();
        if (tierPack != null)
        {
            ConfigTierPackRecord config = SGConfigManager.configTierPack.GetConfigByTier(tierPack.tier);
            // On a missing config the method returns before the final SetActive, leaving the
            // template as it was; after Awake that means hidden.
            if (config == null)
            {
                Debug.LogError("Cannot find TierPack Id = " + tierPack.tier);
                return;
            }
            tierPackItemPrefab.tier = tierPack.tier;
            tierPackItemPrefab.totalSec = GlobalTimer.timeTierPackLeft;
            tierPackItemPrefab.iconChest.sprite = SGResourceManager.GetIconChestById(config.chestIdReward);
            tierPackItemPrefab.lbChestName.text = ADSharedUtils.GetChestNameById(config.chestIdReward);
            tierPackItemPrefab.lbGoldReward.text = "x" + config.goldReward.ToString();
            tierPackItemPrefab.lbGemReward.text = "x" + config.gemReward.ToString();
            tierPackItemPrefab.background.sprite = SGResourceManager.LoadBGOfferByChestId(config.chestIdReward);
            tierPackItemPrefab.border.sprite = SGResourceManager.LoadBorderItemByChestId(config.chestIdReward);
            tierPackItemPrefab.lbTitle.text = config.title;
            tierPackItemPrefab.lbHeader.text = config.header;
            // The price comes from the store product named in the tier config, not from the tier
            // itself.
            tierPackItemPrefab.priceLocalized = (float)PurchaseManager.StoreController.products.WithID(config.productId).metadata.localizedPrice;
            tierPackItemPrefab.lbPrice.text = PurchaseManager.StoreController.products.WithID(config.productId).metadata.localizedPriceString;
            tierPackItemPrefab.lbDiscount.text = config.titleDiscount;
            tierPackItemPrefab.goldRewardGO.SetActive(true);
        }
        tierPackItemPrefab.gameObject.SetActive(tierPack != null);
    }

    /// <summary>
    /// Load level pack item
    /// </summary>
    private void LoadLevelPackItem()
    {
        ConfigLevelPackRecord levelPack = SGPlayersManager.PlayerMe.GetAvaiableLevelPack();
        if (levelPack != null)
        {
            levelPackItemPrefab.idLevelPack = levelPack.id;
            // Level packs have no countdown and no gold. Because tier packs use the same component
            // type and turn goldRewardGO on, this loader must turn it off and clear the label.
            levelPackItemPrefab.totalSec = 0;
            levelPackItemPrefab.iconChest.sprite = SGResourceManager.GetIconChestById(levelPack.chestIdReward);
            levelPackItemPrefab.lbChestName.text = ADSharedUtils.GetChestNameById(levelPack.chestIdReward);
            levelPackItemPrefab.lbGoldReward.text = string.Empty;
            levelPackItemPrefab.lbGemReward.text = "x" + levelPack.gemReward.ToString();
            levelPackItemPrefab.background.sprite = SGResourceManager.LoadBGOfferByChestId(levelPack.chestIdReward);
            levelPackItemPrefab.border.sprite = SGResourceManager.LoadBorderItemByChestId(levelPack.chestIdReward);
            levelPackItemPrefab.lbTitle.text = string.Format("Level {0} Special Pack", levelPack.levelRequired);
            levelPackItemPrefab.lbPrice.text = PurchaseManager.StoreController.products.WithID(levelPack.productId).metadata.localizedPriceString;
            levelPackItemPrefab.goldRewardGO.SetActive(false);
        }
        levelPackItemPrefab.gameObject.SetActive(levelPack != null);
    }

    private void LoadSpecialOfferItem()
    {
        Dictionary<CatalogItem, int> dictSpecialOffers = SGPlayersManager.PlayerMe.GetAvaiableSpecialOffers();
        // With no offers, active special offer children are hidden and the clone loop is skipped.
        if (dictSpecialOffers == null || dictSpecialOffers.Count <= 0)
        {
            // Disable item inactive
            SetActiveSpecialOfferItems(false);
            return;
        }
        int childIndex = 0;

        foreach (KeyValuePair<CatalogItem, int> kVP in dictSpecialOffers)
        {
            Debug.Log(kVP.Key.ItemId);
            ShopSpecialOfferItemComp item = null;

            // A child is reused only if the one at this position carries ShopSpecialOfferItemComp;
            // otherwise a new clone is added.
            if (childIndex < content.transform.childCount && content.transform.GetChild(childIndex).GetComponent<ShopSpecialOfferItemComp>() != null)
            {
                item = content.transform.GetChild(childIndex).GetComponent<ShopSpecialOfferItemComp>();
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(content.transform, specialOfferItemPrefab.gameObject, true);
                item = go.GetComponent<ShopSpecialOfferItemComp>();
            }
            // Each entry is moved to the front, so the last offer processed ends up on top. For
            // example, with no children and offers A then B: A is cloned and moved to 0; at
            // childIndex 1 the count is 1, so B is cloned and moved to 0, giving the order B, A.
            item.transform.SetSiblingIndex(0);
            item.offerId = kVP.Key.ItemId;
            item.totalSec = kVP.Value;
            // The catalog item's CustomData is parsed as JSON and supplies the limit text and the
            // store product id.
            var offerData = PlayFab.Json.JsonWrapper.DeserializeObject<PFSpecialOfferRewardData>(kVP.Key.CustomData);
            item.lbTitle.text = kVP.Key.DisplayName;
            item.lbTitleLimit.text = offerData.titleLimit.k + " " + offerData.titleLimit.v;
            //  Load picture.        
            item.loadingObj.SetActive(true);
            item.contentObj.SetActive(false);
            // The image loads asynchronously by URL, with the loading object shown until the
            // callback runs; a null texture hides the raw image. item is declared inside the loop,
            // so each callback updates its own entry.
            ManualSingletonMono<SGResourceManager>.Instance.LoadTextureByImageUrl(kVP.Key.ItemImageUrl, delegate (Texture tex)
            {
                item.loadingObj.SetActive(false);
                item.contentObj.SetActive(true);
                if (tex != null)
                {
                    item.rawImage.texture = tex;
                    item.rawImage.gameObject.SetActive(true);
                }
                else
                {
                    item.rawImage.gameObject.SetActive(false);
                }
            }, ".jpg");
            // kVP.Value is the remaining seconds, which is also the starting value of totalSec.
            item.lbTimeExpired.text = "Ends in: " + Utils.GetStringTimeByTotalSeconds(kVP.Value);

            ConfigSpecialOfferProductRecord configProduct = SGConfigManager.configSpecialOfferProduct.GetConfigByProductId(offerData.productId);
            item.priceLocalized = (float)PurchaseManager.StoreController.products.WithID(offerData.productId).metadata.localizedPrice;
            item.lbPrice.text = PurchaseManager.StoreController.products.WithID(offerData.productId).metadata.localizedPriceString;
            // The border is chosen from the price in the special offer product config for the same
            // product id.
            item.border.sprite = SGResourceManager.LoadBorderItemByPrice(configProduct.price);
            item.gameObject.SetActive(true);
            childIndex++;
        }
        // Disable item inactive
        for (int i = childIndex; i < content.transform.childCount; i++)
        {
            content.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void InvokeTickPerSec()
    {
        // Each active child is ticked through whichever of the two offer components it has; a
        // child with both is ticked through both.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf)
            {
                if (content.transform.GetChild(i).GetComponent<ShopSpecialOfferItemComp>() != null)
                {
                    content.transform.GetChild(i).GetComponent<ShopSpecialOfferItemComp>().OnTickPerSec();
                }
                if (content.transform.GetChild(i).GetComponent<ShopOfferItemComp>() != null)
                {
                    content.transform.GetChild(i).GetComponent<ShopOfferItemComp>().OnTickPerSec();
                }
            }
        }
    }

    /// <summary>
    /// Just set active item Special Offer
    /// </summary>
    private void SetActiveSpecialOfferItems(bool active)
    {
        // Only children that are currently active and carry ShopSpecialOfferItemComp are touched.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf && content.transform.GetChild(i).GetComponent<ShopSpecialOfferItemComp>() != null)
            {
                content.transform.GetChild(i).gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Hides the first active ShopOfferItemComp child whose tier matches, then stops searching.
    /// </summary>
    private void OnRewardTierPackSuccess(int _tier)
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf)
            {
                if (content.transform.GetChild(i).GetComponent<ShopOfferItemComp>() != null && content.transform.GetChild(i).GetComponent<ShopOfferItemComp>().tier == _tier)
                {
                    content.transform.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    private void OnRewardLevelPackSuccess(int _id)
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf)
            {
                if (content.transform.GetChild(i).GetComponent<ShopOfferItemComp>() != null && content.transform.GetChild(i).GetComponent<ShopOfferItemComp>().idLevelPack == _id)
                {
                    content.transform.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
        }
        // After hiding the rewarded pack, the loader runs again, showing whatever level pack the
        // player now returns, or hiding the template if none.
        LoadLevelPackItem();
    }

    private void OnRewardSpecialOfferSuccess(string _offerId)
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf)
            {
                // Special offers are matched by their catalog ItemId string.
                if (content.transform.GetChild(i).GetComponent<ShopSpecialOfferItemComp>() != null && content.transform.GetChild(i).GetComponent<ShopSpecialOfferItemComp>().offerId.Equals(_offerId))
                {
                    content.transform.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns true if any child of content is active, whatever its type. This is checked only in
    /// OnEnable, so the reward handlers do not update the empty label.
    /// </summary>
    private bool HasAnyOfferCompActive()
    {
        for (int i = 0; i < content.transform.childCount; i++)
        {
            if (content.transform.GetChild(i).gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }
}
