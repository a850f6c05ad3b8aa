/*
 * Builds the chest shop list once at Start from the chest shop config, one entry per record,
 * reusing children under chestContent by index and spawning more from the hidden prefab; children
 * beyond the record count are hidden. Each time the object is enabled it reports a store-open
 * analytics event for chests.
 */
using UnityEngine;

public class ShopChestUI : MonoBehaviour
{
    #region Variables
    public GameObject chestContent;
    public ShopChestItemComp chestItemPrefab;

    #endregion

    #region MonoBehavior Callbacks
    private void Awake()
    {
        chestItemPrefab.gameObject.SetActive(false);
    }

    private void Start()
    {
        InitShopItem();
    }
    #endregion

    #region Built-in Callbacks
    private void OnEnable()
    {
        ADAnalytic.StoreOpened(UnityEngine.Analytics.StoreType.Soft, "chest");
    }
    #endregion

    #region InitUI
    private void InitShopItem()
    {
        int count = 0;
        for (int i = 0; i < SGConfigManager.configChestShop.Records.Count; ++i)
        {
            var chestCfgRecord = SGConfigManager.configChestShop.Records[i];
            ShopChestItemComp item = null;
            // No record is skipped, so i and count stay equal and either can index the children.
            if (i < chestContent.transform.childCount)
            {
                item = chestContent.transform.GetChild(i).GetComponent<ShopChestItemComp>();
            }
            else
            {
                var go = SGGameObjectUtils.LoadGameObject(chestContent.transform, chestItemPrefab.gameObject); 
                item = go.GetComponent<ShopChestItemComp>();
            }
            item.itemId = chestCfgRecord.id;
            item.gemPrice = chestCfgRecord.gemPrice;
            item.lbTitle.text = I2.Loc.LocalizationManager.GetLocalizeWithName(chestCfgRecord.title);
            item.lbPrice.text = chestCfgRecord.gemPrice.ToString();
            item.icon.sprite = SGResourceManager.GetCommonIcon(chestCfgRecord.icon);
            item.chestType = ConfigChestShop.GetChestTypeByID(chestCfgRecord.id);
            // The template is hidden in Awake, so every entry is switched on explicitly here.
            item.gameObject.SetActive(true);
            count++;
        }

        // Kiểm tra xem số lượng còn lại bao nhiêu để biến các item thừa thành false
        for (int i = count; i < chestContent.transform.childCount; ++i)
        {
            chestContent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion
}
