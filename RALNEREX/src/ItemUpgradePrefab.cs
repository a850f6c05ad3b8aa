/*
 * Drives one selectable cell in an item upgrade list and keeps it in step with the material list
 * on its owning upgradeItemUI. SetItemData fills the cell from an ItemUpgradeData: level text,
 * enhance suffix, star row, rarity background and frame, icon and the selection marker.
 * OnClickItemUpgrade toggles the data's IsEquip flag and its membership in ListItemDropMaterial,
 * then asks the owner to recompute through ChangeItemUpgrade. ItemUpgradeData is the shared record
 * that the cell and the owner's list both point at.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ItemUpgradePrefab : MonoBehaviour
{
    public UpgradeItemUI upgradeItemUI;
    public ItemUpgradeData Data;
    public Image ImgIcon;
    /// <summary>
    /// Its visibility follows Data.IsEquip, which OnClickItemUpgrade flips each time the item joins
    /// or leaves the material list.
    /// </summary>
    public Image Img_Equip; //Use to show Equip item or not
    public Image Img_Background;
    public Image Img_boder;
    public GameObject[] ListStar;
    public Text Txt_Level;
    public Text txt_ItemLevelEnhance;
    public int IndexPrefab;

    public void Init(){}

    public void SetItemData(ItemUpgradeData data, int index)
    {
        // A null argument leaves the cell showing whatever it was given before.
        if (data == null)
            return;
        Data = data;
        IndexPrefab = index;
        Txt_Level.text = string.Format("{0} {1}",ScriptLocalization.UI_LEVEL,data.itemDetail.Level);
        // The suffix is one less than BonusAttrLevel. For example, 3 shows "+2", while 1 or below
        // shows nothing.
        txt_ItemLevelEnhance.text = data.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}",data.itemDetail.BonusAttrLevel -1) : string.Empty;
        // The first Star entries are turned on and the rest off. For example, Star 3 with five
        // objects turns on indexes 0 to 2 and turns off 3 and 4. A Star value above the array
        // length simply turns all of them on.
        for (int i = 0;i < ListStar.Length ; i++)
        {
            if(i < data.itemDetail.Star)
            {
                ListStar[i].SetActive(true);
            }
            else
            {
                ListStar[i].SetActive(false);
            }
        }
        // Each sprite is replaced only when the rarity lookup returns one, so a failed lookup
        // keeps the previous sprite.
        Sprite sprBG = SGResourceManager.GetRarityBackground(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        if (sprBG != null)
        {
            Img_Background.sprite = sprBG;
        }
        Sprite sprBoder = SGResourceManager.GetRarityFrames(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        if (sprBoder != null)
        {
            Img_boder.sprite = sprBoder;
        }
        Sprite sprIcon;
        // Weapons take their icon from the weapon config and every other type from the equipment
        // config. With no matching record the icon is left unchanged.
        if (data.itemDetail.Type == EquipmentType.Weapon)
        {
            ConfigWeaponRecord configWeapon = SGConfigManager.configWeapon.GetWeaponByID(data.itemDetail.IDItem);
            if (configWeapon != null)
            {
                sprIcon = SGResourceManager.GetWeaponIcon(configWeapon.icon);
                ImgIcon.sprite = sprIcon;
            }
        }
        else
        {
            ConfigEquipmentRecord configEquip = SGConfigManager.configEquipment.GetEquipmentByID(data.itemDetail.IDItem);
            if (configEquip != null)
            {
                sprIcon = SGResourceManager.GetEquipmentIcon(configEquip.icon);
                ImgIcon.sprite = sprIcon;
            }
        }

        if (data.IsEquip)
        {
            Img_Equip.gameObject.SetActive(true);
        }
        else
        {
            Img_Equip.gameObject.SetActive(false);
        }
    }

    public void OnClickItemUpgrade()
    {
        SfxController.Sound.MenuBtnTap();
        // The cap is 24 materials. An item already in the list still gets through, so it can
        // always be deselected.
        if (upgradeItemUI.ListItemDropMaterial.Count >= 24 && !upgradeItemUI.ListItemDropMaterial.Contains(Data))
        {
            UIManager.ShowMessage("Full slot");
            return;
        }

        // At the level limit, new items are refused but selected ones can still be removed.
        if (upgradeItemUI.CheckMaxLevel && !upgradeItemUI.ListItemDropMaterial.Contains(Data))
        {
            UIManager.ShowMessage("You've reached level limit. Please upgrade star to increase the limit.");
            return;
        }
        // The flag is flipped before the list changes, so IsEquip and list membership stay in step
        // as long as they started in step.
        Data.IsEquip = !Data.IsEquip;

        if (upgradeItemUI.ListItemDropMaterial.Contains(Data))
        {
            // The entry removed is the first one whose id matches, found with Find.
            ItemUpgradeData data = upgradeItemUI.ListItemDropMaterial.Find(r => r.id == Data.id);
            upgradeItemUI.ListItemDropMaterial.Remove(data);
        }
        else
        {
            upgradeItemUI.ListItemDropMaterial.Add(Data);
        }

        if (Data.IsEquip)
        {
            Img_Equip.gameObject.SetActive(true);
        }
        else
        {
            Img_Equip.gameObject.SetActive(false);
        }
        // Called last so the owner recomputes from the updated list.
        upgradeItemUI.ChangeItemUpgrade();
    }
}
/// <summary>
/// The constructor creates itemDetail, so a fresh record can be passed to SetItemData without a
/// null itemDetail.
/// </summary>
public class ItemUpgradeData
{
    public ItemDetail itemDetail;
    public string id;
    public bool IsEquip;
    public ItemUpgradeData()
    {
        itemDetail = new ItemDetail();
    }
}
