/*
 * Builds the currency shop list once, on Start, under currencyContent. Gem packs come first from
 * configGemShop, followed by gold packs from configGoldShop. Children already under the content
 * are reused by position, missing entries are cloned from the hidden templates, and leftover
 * children are hidden. Gem packs show store prices, while gold packs are priced in gems.
 * DelayAndAutoScrollOnInit scrolls the view to one end after a short wait, but only if Start has
 * not yet finished.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ShopGemUI : MonoBehaviour
{
    public GameObject currencyContent;
    public ShopGemItemComp gemItemPrefab;
    public ShopGoldItemComp goldItemPrefab;
    public ScrollRect scrollView;
    bool isInitilized;

    /// <summary>
    /// The templates are hidden in Awake so they never show as entries themselves; filled entries
    /// are switched on explicitly later.
    /// </summary>
    void Awake()
    {
        gemItemPrefab.gameObject.SetActive(false);
        goldItemPrefab.gameObject.SetActive(false);
    }

    void Start()
    {
        InitShopItem();
        isInitilized = true;
    }

    void OnEnable()
    {
        ADAnalytic.StoreOpened(UnityEngine.Analytics.StoreType.Soft, "currency");
    }

    private void InitShopItem()
    {
        // childIndex carries across both loops, so gold entries follow gem entries. For example,
        // with 3 gem and 2 gold records, gold fills children 3 and 4 and children from 5 on are
        // hidden.
        int childIndex = 0;

        for (int i = 0; i < SGConfigManager.configGemShop.Records.Count; i++)
        {
            ConfigGemShopRecord config = SGConfigManager.configGemShop.Records[i];
            ShopGemItemComp item = null;

            // In this loop i always equals childIndex, because both start at 0 and rise together.
            if (i < currencyContent.transform.childCount)
            {
                // Reuse relies on the child at this position carrying a ShopGemItemComp.
                item = currencyContent.transform.GetChild(i).GetComponent<ShopGemItemComp>();
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(currencyContent.transform, gemItemPrefab.gameObject, true);
                item = go.GetComponent<ShopGemItemComp>();
            }
            item.itemId = config.id;
            item.lbTitle.text = LocalizationManager.GetLocalizeWithName(config.title);
            item.lbGemReward.text = string.Format("+{0}", config.gemReward.ToString());
            item.icon.sprite = SGResourceManager.GetCommonIcon(config.icon);
            // The price is read from the Unity IAP product whose id is the config id; the decimal
            // localizedPrice is narrowed to float.
            item.priceLocalized = (float)PurchaseManager.StoreController.products.WithID(config.id).metadata.localizedPrice;
            item.lbPrice.text = PurchaseManager.StoreController.products.WithID(config.id).metadata.localizedPriceString;
            item.gameObject.SetActive(true);
            childIndex++;
        }
        for (int i = 0; i < SGConfigManager.configGoldShop.Records.Count; i++)
        {
            ConfigGoldShopRecord config = SGConfigManager.configGoldShop.Records[i];
            ShopGoldItemComp item = null;

            if (childIndex < currencyContent.transform.childCount)
            {
                item = currencyContent.transform.GetChild(childIndex).GetComponent<ShopGoldItemComp>();
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(currencyContent.transform, goldItemPrefab.gameObject, true);
                item = go.GetComponent<ShopGoldItemComp>();
            }
            item.itemId = config.id;
            item.gemPrice = config.gemPrice;
            item.lbTitle.text = LocalizationManager.GetLocalizeWithName(config.title);
            item.lbPrice.text = config.gemPrice.ToString();
            item.rewardValue = config.goldReward;
            item.icon.sprite = SGResourceManager.GetCommonIcon(config.icon);
            item.lbGoldReward.text = string.Format("+{0}", config.goldReward.ToString());
            item.gameObject.SetActive(true);
            childIndex++;
        }
        // Disable item inactive
        for (int i = childIndex; i < currencyContent.transform.childCount; i++) {
            currencyContent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <param name="_type">Type. 0 = LEFT, 1 = RIGHT</param>
    public void DelayAndAutoScrollOnInit(int _type)
    {
        // isInitilized becomes true right after Start fills the list, so calls made later are
        // ignored.
        if (isInitilized)
            return;
        // A coroutine cannot be started on an inactive object, so the call is skipped when this
        // object is inactive.
        if (gameObject.activeSelf)
            StartCoroutine(DelayAndAutoScrollOnInit_Coroutine(_type));
    }

    System.Collections.IEnumerator DelayAndAutoScrollOnInit_Coroutine(int _type)
    {
        // After 0.1 seconds, a type of 0 puts the scroll at the left end; any other value puts it
        // at the right end (1).
        yield return new WaitForSeconds(0.1f);
        if (_type == 0)
        {
            scrollView.horizontalNormalizedPosition = 0f;
        }
        else
        {
            scrollView.horizontalNormalizedPosition = 1f;
        }
    }
}
