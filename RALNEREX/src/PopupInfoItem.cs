/*
 * Fills an item detail popup from one inventory item: rarity art, level, enhance bonus, exp bar,
 * bonus attributes, main stat and sub stats. It also chooses between the Equip and Unequip buttons
 * by looking for an equip slot that holds the same instance. Awake wires the buttons to handlers
 * on equipmentUI, so that reference must be set before the popup first wakes. Weapons take their
 * stats from the weapon config and other items from the equipment config, scaled by tier and level
 * through the item upgrade config. Every time the popup object is disabled, the cancel sound
 * plays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;
using PlayFab.Json;

public class PopupInfoItem : MonoBehaviour
{
    /// <summary>
    /// Gives the button click handlers and the list of equip slots; Awake dereferences it whenever
    /// a button is assigned.
    /// </summary>
    public EquipmentUI equipmentUI;
    [Header("Popup Info Item")]
    public Button Btn_PopupInfo_UpgradeItem;
    public Button Btn_PopupInfo_EquipItem;
    public Button Btn_PopupInfo_UnEquipItem;

    public Text Txt_Name;
    public Text Txt_Item_Level;
    public Text txt_ItemLevelEnhance;
    public Text Txt_Exp;
    public Text txt_Rarity;
    public Image Img_PopupInfo_Icon;
    public Image Img_PopupInfo_Stars;
    public Image img_Star;
    public Image img_iconUp;
    public Image Img_Item_Exp;
    public Image Img_Item_Background;
    public Image Img_Item_boder;

    /// <summary>
    /// The item last passed to SetDataInfo; it is matched against equip slots by instanceId.
    /// </summary>
    public InventoryItemData ItemSelected;

    public LineInfoStats Line_StatMain;
    public LineInfoStats line_Weight;
    public Text Txt_Weight;
    /// <summary>
    /// Filled from index 0 in the order the nonzero stats are checked: at most two entries for
    /// weapons and four for other equipment.
    /// </summary>
    public LineInfoStats[] Txt_SubStat;
    /// <summary>
    /// One entry per bonus attribute, so it must be at least as long as the attribute dictionary
    /// can be.
    /// </summary>
    public LineInfoStats[] ListBonusAttribute;

    /// <summary>
    /// Runs once per object lifetime, so each listener is added only once; the null checks let a
    /// popup variant omit any of the buttons.
    /// </summary>
    private void Awake()
    {
        if (Btn_PopupInfo_UpgradeItem != null)
        {
            Btn_PopupInfo_UpgradeItem.onClick.AddListener(equipmentUI.OnClickBtnUpgradeItem);
        }
        if (Btn_PopupInfo_EquipItem != null)
        {
            Btn_PopupInfo_EquipItem.onClick.AddListener(equipmentUI.OnClickEquipItem);
        }
        if (Btn_PopupInfo_UnEquipItem != null)
        {
            Btn_PopupInfo_UnEquipItem.onClick.AddListener(equipmentUI.OnClickUnEquipItem);
        }
    }

    /// <summary>
    /// Fires on any deactivation, including when a parent object is hidden.
    /// </summary>
    private void OnDisable()
    {
        SfxController.Sound.BtnCancel();
    }

    /// <summary>
    /// Overwrites every field it can reach on each call, because the same popup is reused for
    /// different items.
    /// </summary>
    public void SetDataInfo(InventoryItemData data)
    {
        transform.gameObject.SetActive(true);
        ItemSelected = data;

        // Only runs when both the upgrade and unequip buttons exist; the equip button itself is
        // not null-checked here.
        if (Btn_PopupInfo_UpgradeItem != null && Btn_PopupInfo_UnEquipItem != null)
        {
            // Matches by instanceId rather than item type, so another copy of the same item counts
            // as unequipped; List.Find gives null when no slot matches.
            InventorySlotEquipItem slotEquip = equipmentUI.ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == ItemSelected.instanceId);
            // Unity's bool conversion is false for a null or destroyed slot, so the item shows as
            // unequipped.
            if (slotEquip)
            {
                Btn_PopupInfo_EquipItem.gameObject.SetActive(false);
                Btn_PopupInfo_UnEquipItem.gameObject.SetActive(true);
            }
            else
            {
                Btn_PopupInfo_EquipItem.gameObject.SetActive(true);
                Btn_PopupInfo_UnEquipItem.gameObject.SetActive(false);
            }
        }

        // If no sprite is found, the previous item's background stays on screen.
        var itemBackground = SGResourceManager.GetRarityBackground(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        if (itemBackground!=null)
            Img_Item_Background.sprite = itemBackground;
        var frames = SGResourceManager.GetRarityFrames(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        if (frames != null)
        {
            Img_Item_boder.sprite = frames;
        }
        Txt_Item_Level.text = string.Format("{0}: {1}", ScriptLocalization.UI_LEVEL, data.itemDetail.Level);
        if (txt_ItemLevelEnhance != null)
        {
            // Example: BonusAttrLevel 3 shows "+2", while a level of 1 or less shows nothing.
            txt_ItemLevelEnhance.text = data.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}", (data.itemDetail.BonusAttrLevel - 1)) : string.Empty;
        }
        if(txt_Rarity != null)
        {
            // The rarity name is tinted with a rich-text color tag that takes its color code from
            // the rarity.
            txt_Rarity.text = string.Format("{0}: <color={1}>{2}</color>", ScriptLocalization.UI_RARITY, ADUtils.GetAbilityRarityColorCode((AbilityRarity)data.itemDetail.Rarity),ADUtils.GetRarityNameLocalize(data.itemDetail.Rarity));
        }
        
        // The requirement is looked up for the current level; if no config exists, the exp text
        // and bar keep their earlier values.
        var exp = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(ItemSelected.itemDetail.Level);
        if (exp != null)
        {
            // At or above the upgrade cap the text reads "Max", but the bar below is still
            // computed from this level's requirement.
            if (data.itemDetail.Level >= SGConfigManager.configUpgradeLimit.record.levelItem)
            {
                Txt_Exp.text = "Max";
            }
            else
            {
                Txt_Exp.text = string.Format("{0}/{1}", data.itemDetail.Exp, exp.GetExpUpgrade(ItemSelected.itemDetail.Tier,ItemSelected.itemDetail.Rarity));
            }
            // Example: 40 exp of 100 gives a fill of 0.4. Unity clamps fillAmount to 0..1, so 150
            // of 100 shows a full bar.
            Img_Item_Exp.fillAmount = (float)data.itemDetail.Exp / (float)exp.GetExpUpgrade(ItemSelected.itemDetail.Tier, ItemSelected.itemDetail.Rarity);
            if (img_iconUp != null)
            {
                // The upgrade arrow appears once the stored exp reaches the requirement.
                img_iconUp.enabled = (Img_Item_Exp.fillAmount >= 1);
            }
        }
        // All lines are hidden first, so leftovers from a previously shown item with more
        // attributes disappear.
        for (int i = 0; i < ListBonusAttribute.Length; i++)
        {
            ListBonusAttribute[i].gameObject.SetActive(false);
        }
        // BonusAttr is a JSON object of attribute names to integers; an empty string skips the
        // whole section.
        if (data.itemDetail.BonusAttr.Length > 0)
        {
            Dictionary<string, int> bonusAttrData = JsonWrapper.DeserializeObject<Dictionary<string, int>>(data.itemDetail.BonusAttr);
            BonusAttribute bonusAttribute = ADSharedUtils.GetBonusAttributes(data.itemDetail.IDItem, bonusAttrData, data.itemDetail.BonusAttrLevel);
            
            // Each key takes the next line in dictionary enumeration order; the key serves as both
            // the label and the stat id.
            Dictionary<string, float> dicAttr = ADSharedUtils.GetBonusAttributesValue_Dictionary(bonusAttribute);

            var i = 0;

            foreach (KeyValuePair<string, float> item in dicAttr)
            {
                ListBonusAttribute[i].gameObject.SetActive(true);
                var sl = new LineInfoStatsData(item.Key, item.Value.ToString(),item.Key, true);
                ListBonusAttribute[i].SetData(sl);
                i++;
            }
        }


        if (data.itemDetail.Type == EquipmentType.Weapon)
        {
            ConfigWeaponRecord Weapon = SGConfigManager.configWeapon.GetWeaponByID(data.itemDetail.IDItem);
            Txt_Name.text = LocalizationManager.GetLocalizeWithName(Weapon.displayName);
            Img_PopupInfo_Icon.sprite = SGResourceManager.GetWeaponIcon(Weapon.icon);
            // The base damage is grown by tier and level, then rounded to three decimals, e.g.
            // 12.34567 shows as "12.346".
            double damage = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(Weapon.atkDamage, data.itemDetail.Tier, data.itemDetail.Level);
            var sl = new LineInfoStatsData(StatAbilityAndEquipment.Damage, Math.Round(damage, 3).ToString(),StatAbilityAndEquipment.Damage);
            Line_StatMain.SetData(sl);

            for (int i = 0; i < Txt_SubStat.Length; i++)
            {
                Txt_SubStat[i].gameObject.SetActive(false);
            }

            // x is the next free sub-stat line, so stats that are zero leave no gaps and later
            // stats move up.
            int x = 0;
            if (Weapon.cooldownReduction != 0)
            {
                // Weapon sub stats are shown straight from config, with no tier or level growth.
                float v = Weapon.cooldownReduction;
                Txt_SubStat[x].gameObject.SetActive(true);
                var item = new LineInfoStatsData(StatAbilityAndEquipment.CooldownReduction, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.CooldownReduction);
                Txt_SubStat[x].SetData(item);
                x++;
            }

            if (Weapon.incrCritRate != 0)
            {
                float v = Weapon.incrCritRate;
                Txt_SubStat[x].gameObject.SetActive(true);
                var item = new LineInfoStatsData(StatAbilityAndEquipment.CriticalChance, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.CriticalChance);
                Txt_SubStat[x].SetData(item);
                x++;
            }
        }
        else
        {
            ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(data.itemDetail.IDItem);
            Txt_Name.text = LocalizationManager.GetLocalizeWithName(equipment.displayName);
            Img_PopupInfo_Icon.sprite = SGResourceManager.GetEquipmentIcon(equipment.icon);
            for (int i = 0; i < Txt_SubStat.Length; i++)
            {
                Txt_SubStat[i].gameObject.SetActive(false);
            }
            int x = 0;
            if (equipment.resistPushBack != 0)
            {
                Txt_SubStat[x].gameObject.SetActive(true);
                // Pushback resist is shown raw, while the three stats after it are grown by tier
                // and level.
                float v = equipment.resistPushBack;
                var item = new LineInfoStatsData(StatAbilityAndEquipment.PushbackDistanceResist, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.PushbackDistanceResist);
                Txt_SubStat[x].SetData(item);
                x++;
            }

            if (equipment.incrAtkSpd != 0)
            {
                Txt_SubStat[x].gameObject.SetActive(true);
                float v = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrAtkSpd, data.itemDetail.Tier, data.itemDetail.Level);
                var item = new LineInfoStatsData(StatAbilityAndEquipment.AttackSpeed, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.AttackSpeed);
                Txt_SubStat[x].SetData(item);
                x++;
            }

            if (equipment.bonusMovSpeed != 0)
            {
                Txt_SubStat[x].gameObject.SetActive(true);
                float v = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.bonusMovSpeed, data.itemDetail.Tier, data.itemDetail.Level);
                var item = new LineInfoStatsData(StatAbilityAndEquipment.MovementSpeed, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.MovementSpeed);
                Txt_SubStat[x].SetData(item);
                x++;
            }

            if (equipment.incrSpellDmg != 0)
            {
                Txt_SubStat[x].gameObject.SetActive(true);
                float v = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrSpellDmg, data.itemDetail.Tier, data.itemDetail.Level);
                var item = new LineInfoStatsData(StatAbilityAndEquipment.SpellDamage, Math.Round(v, 3).ToString(), StatAbilityAndEquipment.SpellDamage);
                Txt_SubStat[x].SetData(item);
                x++;
            }

            // For non-weapons the main line is hit points, grown the same way as weapon damage.
            double maxhp = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(equipment.maxHP, data.itemDetail.Tier, data.itemDetail.Level);
            var item1 = new LineInfoStatsData(StatAbilityAndEquipment.HitPoint, Math.Round(maxhp, 3).ToString(), StatAbilityAndEquipment.HitPoint);
            Line_StatMain.SetData(item1);
        }

        // Stars fill in fifths, e.g. 3 stars gives 0.6; any value above 5 clamps to full.
        Img_PopupInfo_Stars.fillAmount = (float)data.itemDetail.Star/5;
        if (img_Star != null)
        {
            img_Star.fillAmount = (float)data.itemDetail.Star / 5;
        }

        transform.gameObject.SetActive(true);

    }


}
