/*
 * Fills goldContent with one entry per gold shop record on Start. Children already under the
 * content are reused by position and missing ones are cloned from the hidden template. Each entry
 * is priced in gems and shows its gold reward.
 */
using UnityEngine;

public class ShopGoldUI : MonoBehaviour
{
    public GameObject goldContent;
    public ShopGoldItemComp goldItemPrefab;

    void Awake()
    {
        goldItemPrefab.gameObject.SetActive(false);
    }

    void Start()
    {
        InitShopItem();
    }

    private void InitShopItem()
    {
        int childIndex = 0;

        for (int i = 0; i < SGConfigManager.configGoldShop.Records.Count; i++)
        {
            ConfigGoldShopRecord config = SGConfigManager.configGoldShop.Records[i];
            ShopGoldItemComp item = null;

            if (i < goldContent.transform.childCount)
            {
                item = goldContent.transform.GetChild(i).GetComponent<ShopGoldItemComp>();
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(goldContent.transform, goldItemPrefab.gameObject, true);
                item = go.GetComponent<ShopGoldItemComp>();
            }
            item.itemId = config.id;
            item.gemPrice = config.gemPrice;
            item.lbTitle.text = I2.Loc.LocalizationManager.GetLocalizeWithName(config.title);
            item.lbPrice.text = config.gemPrice.ToString();
            item.lbGoldReward.text = string.Format("+{0}", config.goldReward.ToString());
            item.rewardValue = config.goldReward;
            item.icon.sprite = SGResourceManager.GetCommonIcon(config.icon);
            item.gameObject.SetActive(true);
            childIndex++;
        }
        // Disable item inactive
        for (int i = childIndex; i < goldContent.transform.childCount; i++)
        {
            goldContent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
