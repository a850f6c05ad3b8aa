/*
 * Fills the booster shop once at Start from the booster config, reusing child entries under
 * boosterContent by position and spawning more from the hidden prefab when they run out. Each open
 * record sets the entry's id, prices, title, icon and a reward line chosen by its type, and hands
 * the matching boost timer to the entry's Show; children beyond the open records are hidden.
 */
using UnityEngine;

public class ShopBoosterUI : MonoBehaviour
{
    public GameObject boosterContent;
    public ShopBoosterItemComp boosterItemPrefab;

    private void Awake()
    {
        // Hides the template before Start builds entries from it.
        boosterItemPrefab.gameObject.SetActive(false);
    }

    #region MonoBehavior Callbacks
    private void Start()
    {
        InitShopItem();
    }
    #endregion

    #region InitUI
    private void InitShopItem()
    {
        int count = 0;
        for (int i = 0; i < SGConfigManager.configBooster.Records.Count; ++i)
        {
            var boosterCfgRecord = SGConfigManager.configBooster.Records[i];
            // Records with isOpen 0 are skipped; open records fill the children in order.
            if (boosterCfgRecord.isOpen == 0) continue;
            ShopBoosterItemComp item = null;
            if (count < boosterContent.transform.childCount)
            {
                item = boosterContent.transform.GetChild(count).GetComponent<ShopBoosterItemComp>();
            }
            else
            {
                var go = SGGameObjectUtils.LoadGameObject(boosterContent.transform, boosterItemPrefab.gameObject); 
                item = go.GetComponent<ShopBoosterItemComp>();
            }
            item.itemId = boosterCfgRecord.id;
            item.goldPrice = boosterCfgRecord.goldPrice;
            item.gemPrice = boosterCfgRecord.gemPrice;
            item.lbTitle.text = I2.Loc.LocalizationManager.GetLocalizeWithName(boosterCfgRecord.title);
            // A price label is shown only when that price is above zero, so a gem-only booster
            // hides its gold label.
            item.lbPriceGem.gameObject.SetActive(boosterCfgRecord.gemPrice > 0);
            item.lbPriceGem.text = boosterCfgRecord.gemPrice.ToString();
            item.lbPriceGold.gameObject.SetActive(boosterCfgRecord.goldPrice > 0);
            item.lbPriceGold.text = boosterCfgRecord.goldPrice.ToString();
            item.icon.sprite = SGResourceManager.GetCommonIcon(boosterCfgRecord.icon);
            if (boosterCfgRecord.type == "GOLD_BOOST")
            {
                // Config values are fractions: 0.25 shows as +25% Victory Gold. A type other than
                // the three handled leaves the reward text as it was and skips Show.
                item.lbReward.text = string.Format("+{0}% Victory Gold", (boosterCfgRecord.value * 100).ToString());
                item.Show(GlobalTimer.timeGoldBoostLeft);
            }
            else if (boosterCfgRecord.type == "EXP_BOOST")
            {
                item.lbReward.text = string.Format("+{0}% EXP", (boosterCfgRecord.value * 100).ToString());
                item.Show(GlobalTimer.timeExpBoostLeft);
            }
            else if (boosterCfgRecord.type == "CHEST_SPEED_UP")
            {
                item.lbReward.text = string.Format("Reduce {0}% Unlock Time", (boosterCfgRecord.value * 100).ToString());
                item.Show(GlobalTimer.timeChestSpdUpLeft);
            }
            // count advances only for open records, so it is both the next child to reuse and the
            // number of entries in use.
            count++;
        }

        // Kiểm tra xem số lượng còn lại bao nhiêu để biến các item thừa thành false
        for (int i = count; i < boosterContent.transform.childCount; ++i)
        {
            boosterContent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion
}
