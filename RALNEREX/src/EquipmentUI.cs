/*
 * Drives an equipment screen that lists the player's unequipped items of one class in a
 * four-per-row scrolling grid, fills the character's equipment slots, and shows the first
 * fighter's total stats and a material count. LoadMyPlayerItems rebuilds ListProfileItemCur from
 * the player's inventory and marks items as equipped when another character holds them or a slot
 * on this screen holds them. The unequipped subset becomes ListItemShow, which the LoopListView2
 * reads row by row through OnGetItemByIndex. EquipItem and OnClickUnEquipItem update the slots,
 * the IsEquip flags and the first fighter in ControllCharacterMenu, then rebuild the grid through
 * RefeshListAllShowItem. OnEnable subscribes to the material and attribute change events and
 * OnDisable removes them. The first enable initialises the list view, and later loads only resize
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SuperScrollView;
using I2.Loc;

public class EquipmentUI : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this, so any later instance leaves the existing reference in
    /// place.
    /// </summary>
    public static EquipmentUI Instance;
    /// <summary>
    /// LoadMyPlayerItems raises this with the tab type and its init flag after ListProfileItemCur
    /// is rebuilt but before ListItemShow and the list view are updated.
    /// </summary>
    public Action<string, bool> OnCompleteLoadEquipmentItem;
    public GameObject Go_PopupInfoItem;
    public Toggle[] Tog_UI;
    public GameObject Go_Material1;
    public Text txt_Material1;

    public GameObject Go_ListItem;
    public GameObject Go_ListMaterial;
    public UpgradeItemUI Go_UpgradeItemUI;
    /// <summary>
    /// The item the player is acting on. Equip, unequip and upgrade read it, and auto-equip
    /// overwrites it with the best candidate before equipping.
    /// </summary>
    public InventoryItemData ItemSelected;
    public Text Txt_BtnSort;
    /// <summary>
    /// Sort mode cycled by SortListItem(true): 0 sorts by level, 1 by rarity, 2 by tier, then it
    /// wraps back to 0.
    /// </summary>
    private int isSortId = 0;
    /// <summary>
    /// Stays false until the first OnEnable that gets past the network check. It decides whether
    /// the list view is initialised or only resized.
    /// </summary>
    private bool initiative = false;
    /// <summary>
    /// Class string last passed to LoadMyPlayerItems. SortListItem and OnclickAutoEquip branch on
    /// its value.
    /// </summary>
    string TabSelected;

    [Header("SuperList")]
    public LoopListView2 mLoopListView;
    /// <summary>
    /// Each list-view row holds this many cells, so the row count is the item count divided by
    /// four, rounded up, and the cell in row r, column c shows ListItemShow[r * 4 + c].
    /// </summary>
    const int mItemCountPerRow = 4;
    /// <summary>
    /// Every inventory item of the current tab's class, equipped or not, with IsEquip set.
    /// ListItemShow is the IsEquip == false subset of this list.
    /// </summary>
    public List<InventoryItemData> ListProfileItemCur;
    public List<InventoryItemData> ListItemShow;

    public Text txt_InventoryCapacity;

    [Header("Item Slots")]
    public List<InventorySlotEquipItem> ListItemSlotEquip;

    [Header("Character Stats")]
    public Text txtTotalMaxHP;
    public Text txtTotalDamage;
    public Text txtTotalAtkSpeed;
    public Text txtTotalMovSpeed;
    public Text txtWeight;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Both lists exist before any load, so later Clear and FindAll calls never see null.
        ListProfileItemCur = new List<InventoryItemData>();
        ListItemShow = new List<InventoryItemData>();

        // Fills the stat texts right away from the first fighter's current totals, so they show
        // values before any change event arrives. ControllCharacterMenu and at least one fighter
        // must already exist here.
        OnCharacterChangedStats(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].totalAttr);
    }

    private void OnEnable()
    {
        // Refreshes the material count before the network check, so it updates even when the
        // method returns early.
        MaterialChanged(SGPlayersManager.PlayerMe.Property.Material1);

        // Without the network singleton the grid is not loaded and no events are subscribed on
        // this enable.
        if (ManualSingletonMono<SGUNet>.Instance == null)
            return;

        // Later enables reload the Weapon tab with a plain resize. The first enable passes init so
        // InitListView runs once with the row callback.
        if (initiative == true)
        {
            LoadMyPlayerItems("Weapon");
        }
        else
        {
            LoadMyPlayerItems("Weapon", true);
            initiative = true;
        }
        // Closes the item popup every time the screen opens. The first toggle is then invoked as
        // selected.
        Go_PopupInfoItem.SetActive(false);

        ((UnityEngine.Events.UnityEvent<bool>)(this.Tog_UI[0].onValueChanged)).Invoke(true);

        // Removing before adding keeps a single subscription even if OnEnable runs twice without
        // an OnDisable in between.
        SGPlayersManager.PlayerMe.Property.material1Changed -= MaterialChanged;
        SGPlayersManager.PlayerMe.Property.material1Changed += MaterialChanged;

        if (ManualSingletonMono<ControllCharacterMenu>.Instance != null)
        {
            // This subscription is paired with the removal in OnDisable, so stats update only
            // while the screen is enabled.
            ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].OnChangedTotalAttr += OnCharacterChangedStats;
        }
    }

    private void OnDisable()
    {
        // InventoryUI is asked to check for equip changes each time this screen closes, before the
        // event handlers are detached.
        InventoryUI.Instance.CheckUpdateEquipItem();

        SGPlayersManager.PlayerMe.Property.material1Changed -= MaterialChanged;

        if (ManualSingletonMono<ControllCharacterMenu>.Instance != null)
        {
            ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].OnChangedTotalAttr -= OnCharacterChangedStats;
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Rounds damage and speeds to three decimals, for example 1.23456 becomes 1.235. Max HP is
    /// shown as it is.
    /// </summary>
    private void OnCharacterChangedStats(CharacterAttribute charAttr)
    {
        txtTotalMaxHP.text = charAttr.maxHP.ToString();
        txtTotalDamage.text = Math.Round(charAttr.atkDamage, 3).ToString();
        txtTotalAtkSpeed.text = Math.Round(charAttr.atkSpeed, 3).ToString();
        txtTotalMovSpeed.text = Math.Round(charAttr.movSpeed, 3).ToString();
    }

    /// <summary>
    /// Shows the material badge only for a positive count. Zero or negative hides it, though the
    /// text is still updated.
    /// </summary>
    public void MaterialChanged(int value)
    {
        txt_Material1.text = value.ToString();
        if (value > 0)
        {
            Go_Material1.SetActive(true);
        }
        else
        {
            Go_Material1.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the slots from ItemsEquipped entries whose idChar matches InventoryUI's current
    /// character. It first strips the weapon and all five equipment types from the given character
    /// and clears every slot, so entries that are missing from the list leave their slots empty.
    /// </summary>
    public void LoadItemEquippedToSlot(BaseCharacter _character)
    {
        List<GeneralItemEquipped> _items = SGPlayersManager.PlayerMe.ItemsEquipped.FindAll(r => r.idChar == InventoryUI.Instance.CharacterData.id);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveWeapon(_character);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveEquipment(_character, EquipmentType.Helmet);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveEquipment(_character, EquipmentType.Armor);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveEquipment(_character, EquipmentType.Boots);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveEquipment(_character, EquipmentType.Gloves);
        ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveEquipment(_character, EquipmentType.Accessory);
        for (int i = 0; i < ListItemSlotEquip.Count; i++)
        {
            ListItemSlotEquip[i].ClearData();
        }
        if (_items.Count > 0)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                GeneralItemEquipped _item = _items[i];
                // Entries are told apart by the class string. A class other than Weapon or
                // Equipment is skipped.
                if (_item.itemClass.Equals("Weapon"))
                {
                    InventoryItemData data = new InventoryItemData();
                    data.itemDetail.IDItem = _item.id;
                    data.itemDetail.IsEquip = true;
                    // The type is forced to Weapon here, while equipment takes its type from its
                    // config record.
                    data.itemDetail.Type = EquipmentType.Weapon;
                    data.instanceId = _item.instanceId;

                    ConfigWeaponRecord _weaponConfig = SGConfigManager.configWeapon.GetWeaponByID(_item.id);
                    if (_weaponConfig != null)
                    {
                        data.itemDetail.ItemName = _weaponConfig.displayName;
                        data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(_weaponConfig.icon);
                    }

                    // Level, star, exp, tier, bonus and rarity are copied only when the inventory
                    // still holds this instance. Otherwise they keep the defaults of a new
                    // InventoryItemData.
                    if (SGPlayersManager.PlayerMe.Inventory.listItems.ContainsKey(_item.instanceId))
                    {
                        data.itemDetail.Level = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Level;
                        data.itemDetail.Star = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Star;
                        data.itemDetail.Exp = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Exp;
                        data.itemDetail.Tier = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Tier;
                        data.itemDetail.BonusAttrLevel = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].BonusAttrLevel;
                        data.itemDetail.BonusAttr = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].BonusAttr;
                        data.itemDetail.Rarity = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Rarity;
                    }
                    ListItemSlotEquip[0].SetDataSlot(data);

                    // Applies the weapon to the first fighter with 0 and null in the rarity and
                    // bonus arguments. EquipItem derives those two arguments from the item's
                    // BonusAttr instead.
                    ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeWeapon(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0],
                        data.itemDetail.IDItem, data.itemDetail.Level, data.itemDetail.Star, 0, null, true);
                }
                else if (_item.itemClass.Equals("Equipment"))
                {
                    InventoryItemData data = new InventoryItemData();
                    data.itemDetail.IDItem = _item.id;
                    data.itemDetail.IsEquip = true;
                    data.instanceId = _item.instanceId;

                    ConfigEquipmentRecord _equipConfig = SGConfigManager.configEquipment.GetEquipmentByID(_item.id);
                    if (_equipConfig != null)
                    {
                        data.itemDetail.ItemName = _equipConfig.displayName;
                        data.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(_equipConfig.icon);
                        data.itemDetail.Type = (EquipmentType)_equipConfig.type;
                    }

                    if (SGPlayersManager.PlayerMe.Inventory.listItems.ContainsKey(_item.instanceId))
                    {
                        data.itemDetail.Level = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Level;
                        data.itemDetail.Star = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Star;
                        data.itemDetail.Exp = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Exp;
                        data.itemDetail.Tier = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Tier;
                        data.itemDetail.BonusAttrLevel = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].BonusAttrLevel;
                        data.itemDetail.BonusAttr = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].BonusAttr;
                        data.itemDetail.Rarity = SGPlayersManager.PlayerMe.Inventory.listItems[_item.instanceId].Rarity;
                    }
                    // The slot index is the config type plus one, so config type 0 lands in slot
                    // 1, just after the weapon slot at index 0.
                    ListItemSlotEquip[_equipConfig.type + 1].SetDataSlot(data);

                    ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeEquipment(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0],
                        data.itemDetail.IDItem, data.itemDetail.Level, data.itemDetail.Star, 0, null, true);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the item list for one class string, refreshes the grid and updates the capacity
    /// text. type must match ItemDetail.ClassItem exactly, and _isInit selects InitListView over
    /// SetListItemCount.
    /// </summary>
    public void LoadMyPlayerItems(string type, bool _isInit = false)
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        TabSelected = type;

        // Cleared before the inventory check, so an empty inventory leaves zero rows instead of
        // stale items.
        this.ListProfileItemCur.Clear();

        if (SGPlayersManager.PlayerMe.Inventory.listItems.Count > 0)
        {
            foreach (KeyValuePair<string, ItemDetail> item in SGPlayersManager.PlayerMe.Inventory.listItems)
            {
                if (item.Value.ClassItem != null)
                {
                    // Exact, case-sensitive match. An empty type, as FillterItem passes for
                    // indices 3 to 5, matches only items whose class string is empty.
                    if (item.Value.ClassItem.Equals(type))
                    {
                        InventoryItemData data = new InventoryItemData();
                        data.instanceId = item.Key; //instanceId
                        data.itemDetail.IDItem = item.Value.IDItem;
                        data.itemDetail.ItemName = item.Value.ItemName;

                        // An item equipped on a different character counts as equipped, so it
                        // stays out of the grid.
                        GeneralItemEquipped check_equip_all = SGPlayersManager.PlayerMe.ItemsEquipped.Find(r => r.instanceId == item.Key && r.idChar != InventoryUI.Instance.CharacterData.id);
                        if (check_equip_all != null)//co trang bi
                        {
                            data.itemDetail.IsEquip = true;
                        }
                        else
                        {
                            // Otherwise the current screen's slots decide. This reflects slot
                            // contents set on this screen, not the saved ItemsEquipped list for
                            // this character.
                            InventorySlotEquipItem _weapon_eq = ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == item.Key);
                            if (_weapon_eq != null)//dang trang bi tren nhan vat
                            {
                                data.itemDetail.IsEquip = true;
                            }
                            else
                            {
                                data.itemDetail.IsEquip = false;
                            }
                        }

                        data.itemDetail.Type = item.Value.Type;
                        data.itemDetail.Level = item.Value.Level;
                        data.itemDetail.Star = item.Value.Star;
                        data.itemDetail.Exp = item.Value.Exp;
                        data.itemDetail.Tier = item.Value.Tier;
                        data.itemDetail.Rarity = item.Value.Rarity;
                        data.itemDetail.BonusAttr = item.Value.BonusAttr;
                        data.itemDetail.BonusAttrLevel = item.Value.BonusAttrLevel;

                        // The icon comes from the weapon config for weapons and from the equipment
                        // config for every other type.
                        if (item.Value.Type == EquipmentType.Weapon)
                        {
                            ConfigWeaponRecord _weaponConfig = SGConfigManager.configWeapon.GetWeaponByID(item.Value.IDItem);
                            if (_weaponConfig != null)
                            {
                                data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(_weaponConfig.icon);
                            }
                        }
                        else
                        {
                            ConfigEquipmentRecord _equipConfig = SGConfigManager.configEquipment.GetEquipmentByID(item.Value.IDItem);
                            if (_equipConfig != null)
                            {
                                data.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(_equipConfig.icon);
                            }
                        }
                        ListProfileItemCur.Add(data);
                    }
                }
            }
        }

        // Raised before ListItemShow and the list view change, so listeners see the new
        // ListProfileItemCur but the old grid.
        if (OnCompleteLoadEquipmentItem != null)
        {
            OnCompleteLoadEquipmentItem(type, _isInit);
        }

        // Example: 9 unequipped items give 9 / 4 = 2 full rows plus a remainder of 1, so 3 rows.
        ListItemShow = ListProfileItemCur.FindAll(r => r.itemDetail.IsEquip == false);
        int itemCount = ListItemShow.Count / mItemCountPerRow;
        if (ListItemShow.Count % mItemCountPerRow > 0) itemCount++;

        // InitListView registers OnGetItemByIndex and runs only on the init load. Later loads only
        // change the row count.
        if (_isInit)
        {
            mLoopListView.InitListView(itemCount, OnGetItemByIndex);
        }
        else
        {
            mLoopListView.SetListItemCount(itemCount, false);
        }
        // Sorting runs after the count is set, and SortListItem ends by redrawing the visible rows
        // in the new order.
        SortListItem();

        // Counts every Weapon and Equipment item in the inventory, equipped or not and whatever
        // the tab, to measure capacity.
        int countEquip = 0;
        foreach (KeyValuePair<string, ItemDetail> item in SGPlayersManager.PlayerMe.Inventory.listItems)
        {
            if (item.Value.ClassItem.Equals("Equipment") || item.Value.ClassItem.Equals("Weapon"))
            {
                countEquip++;
            }
        }
        // The text turns red once the count reaches the limit, for example 50/50, and stays white
        // below it.
        if (countEquip >= ConfigGlobalSetting.maxInventory)
        {
            txt_InventoryCapacity.color = Color.red;
        }
        else
        {
            txt_InventoryCapacity.color = Color.white;
        }

        txt_InventoryCapacity.text = string.Format("{0}/{1}", countEquip, ConfigGlobalSetting.maxInventory);
    }

    /// <summary>
    /// Maps a tab index to a class string and panel: 1 Weapon and 2 Equipment show the item list, 3
    /// loads an empty type, 4 swaps to the material list, and 5 leaves the panels as they are. Any
    /// other index falls through with an empty type.
    /// </summary>
    public void FillterItem(int index)
    {
        string _type = string.Empty;
        switch (index)
        {
            case 1:
                _type = "Weapon";
                if (Go_ListMaterial.activeInHierarchy)
                {
                    Go_ListMaterial.gameObject.SetActive(false);
                }
                if (!Go_ListItem.activeInHierarchy)
                {
                    Go_ListItem.gameObject.SetActive(true);
                }
                break;
            case 2:
                _type = "Equipment";
                if (Go_ListMaterial.activeInHierarchy)
                {
                    Go_ListMaterial.gameObject.SetActive(false);
                }
                if (!Go_ListItem.activeInHierarchy)
                {
                    Go_ListItem.gameObject.SetActive(true);
                }
                break;
            case 3:
                _type = string.Empty;
                if (Go_ListMaterial.activeInHierarchy)
                {
                    Go_ListMaterial.gameObject.SetActive(false);
                }
                if (!Go_ListItem.activeInHierarchy)
                {
                    Go_ListItem.gameObject.SetActive(true);
                }
                break;
            case 4:
                _type = string.Empty;
                if (!Go_ListMaterial.activeInHierarchy)
                {
                    Go_ListMaterial.gameObject.SetActive(true);
                }
                if (Go_ListItem.activeInHierarchy)
                {
                    Go_ListItem.gameObject.SetActive(false);
                }
                break;
            case 5:
                _type = string.Empty;
                break;
        }
        LoadMyPlayerItems(_type);
    }

    /// <summary>
    /// Passing true first moves to the next sort mode. Example: isSortId 2 plus one reaches 3,
    /// which resets to 0.
    /// </summary>
    public void SortListItem(bool isSort = false)
    {
        if (isSort)
        {
            isSortId++;
            if (isSortId >= 3)
            {
                isSortId = 0;
            }
        }

        // Only the Weapon, Equipment and Accessory tabs are sorted and relabelled. Any other tab
        // keeps its current order and button text but is still redrawn.
        if (TabSelected.Equals(EquipmentType.Weapon.ToString()))
        {
            if (isSortId == 0)
            {
                ListItemShow.Sort((SortByLevel));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_LEVEL;
            }
            else if (isSortId == 1)
            {
                ListItemShow.Sort((SortByRarity));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_RARITY;
            }
            else if (isSortId == 2)
            {
                ListItemShow.Sort((SortByTier));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_TIER;
            }
        }
        else if (TabSelected.Equals("Equipment") || TabSelected.Equals("Accessory"))
        {
            if (isSortId == 0)
            {
                ListItemShow.Sort((SortByLevel));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_LEVEL;
            }
            else if (isSortId == 1)
            {
                ListItemShow.Sort((SortByRarity));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_RARITY;
            }
            else if (isSortId == 2)
            {
                ListItemShow.Sort((SortByTier));
                Txt_BtnSort.text = ScriptLocalization.ABILITY_BY_TIER;
            }
        }
        // Redraws the visible rows so they read the re-sorted ListItemShow.
        mLoopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// Orders by level from high to low, then tier from high to low, then rarity from low to high,
    /// then IDItem from high to low. Example: two level 5, tier 2 items with rarity 1 and 3 put the
    /// rarity 1 item first.
    /// </summary>
    static int SortByLevel(InventoryItemData a, InventoryItemData b)
    {
        if (a.itemDetail.Level == b.itemDetail.Level)
        {
            if (a.itemDetail.Tier == b.itemDetail.Tier)
            {
                if (a.itemDetail.Rarity == b.itemDetail.Rarity)
                {
                    return -a.itemDetail.IDItem.CompareTo(b.itemDetail.IDItem);
                }
                return a.itemDetail.Rarity.CompareTo(b.itemDetail.Rarity);
            }
            return -a.itemDetail.Tier.CompareTo(b.itemDetail.Tier);
        }
        return -a.itemDetail.Level.CompareTo(b.itemDetail.Level);
    }

    /// <summary>
    /// Orders by rarity, then tier, then level, then IDItem, each from high to low.
    /// </summary>
    static int SortByRarity(InventoryItemData a, InventoryItemData b)
    {
        if (a.itemDetail.Rarity == b.itemDetail.Rarity)
        {
            if (a.itemDetail.Tier == b.itemDetail.Tier)
            {
                if (a.itemDetail.Level == b.itemDetail.Level)
                {
                    return -a.itemDetail.IDItem.CompareTo(b.itemDetail.IDItem);
                }
                return -a.itemDetail.Level.CompareTo(b.itemDetail.Level);
            }
            return -a.itemDetail.Tier.CompareTo(b.itemDetail.Tier);
        }
        return -a.itemDetail.Rarity.CompareTo(b.itemDetail.Rarity);
    }

    /// <summary>
    /// Orders by tier, then rarity, then level, then IDItem, each from high to low.
    /// </summary>
    static int SortByTier(InventoryItemData a, InventoryItemData b)
    {
        if (a.itemDetail.Tier == b.itemDetail.Tier)
        {
            if (a.itemDetail.Rarity == b.itemDetail.Rarity)
            {
                if (a.itemDetail.Level == b.itemDetail.Level)
                {
                    return -a.itemDetail.IDItem.CompareTo(b.itemDetail.IDItem);
                }
                return -a.itemDetail.Level.CompareTo(b.itemDetail.Level);
            }
            return -a.itemDetail.Rarity.CompareTo(b.itemDetail.Rarity);
        }
        return -a.itemDetail.Tier.CompareTo(b.itemDetail.Tier);
    }

    /// <summary>
    /// Puts ItemSelected into the slot whose Type matches the item's type and applies it to the
    /// first fighter. A slot with that type must exist in ListItemSlotEquip.
    /// </summary>
    public void EquipItem()
    {
        if (ItemSelected != null)
        {
            InventorySlotEquipItem _slotEquipItem = ListItemSlotEquip.Find(r => r.Type == ItemSelected.itemDetail.Type);
            // The previous occupant is flagged unequipped, so the refresh at the end puts it back
            // into the grid.
            if (_slotEquipItem.ItemSelected != null)
            {
                InventoryItemData _preItem = ListProfileItemCur.Find(r => r.instanceId == _slotEquipItem.ItemSelected.instanceId);
                if (_preItem != null)
                {
                    if (_preItem.itemDetail.IsEquip)
                    {
                        _preItem.itemDetail.IsEquip = false;
                    }
                }
            }
            _slotEquipItem.SetDataSlot(ItemSelected);
            // With no bonus string, eIDs stays an empty dictionary and _bonusAttr stays null. Both
            // are still passed to the character change.
            Dictionary<string, int> eIDs = new Dictionary<string, int>();
            BonusAttribute _bonusAttr = null;
            if (!string.IsNullOrEmpty(ItemSelected.itemDetail.BonusAttr))
            {
                // BonusAttr is parsed as a JSON object mapping string keys to integers. This map
                // supplies both the bonus attributes and the rarity argument.
                eIDs = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemSelected.itemDetail.BonusAttr);
                _bonusAttr = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, eIDs, ItemSelected.itemDetail.BonusAttrLevel);
            }

            if (ItemSelected.itemDetail.Type == EquipmentType.Weapon)
            {
                ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeWeapon(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0],
                   ItemSelected.itemDetail.IDItem, ItemSelected.itemDetail.Level, ItemSelected.itemDetail.Star, ADSharedUtils.GetRarityInBonusAttribute(eIDs), _bonusAttr, true);
            }
            else
            {
                ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeEquipment(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0],
                    ItemSelected.itemDetail.IDItem, ItemSelected.itemDetail.Level, ItemSelected.itemDetail.Star, ADSharedUtils.GetRarityInBonusAttribute(eIDs), _bonusAttr, true);
            }
            // The new item is flagged equipped so the rebuild drops it from the grid.
            InventoryItemData _currentItem = ListProfileItemCur.Find(r => r.instanceId == ItemSelected.instanceId);
            if (_currentItem != null)
            {
                _currentItem.itemDetail.IsEquip = true;
            }

            RefeshListAllShowItem();
        }
        // The popup closes even when no item was selected.
        Go_PopupInfoItem.SetActive(false);
    }

    public void OnClickEquipItem()
    {
        SfxController.Sound.MenuBtnTap();
        EquipItem();
    }

    /// <summary>
    /// Reverses an equip: clears the list flag, removes the item from the first fighter, clears the
    /// slot and drops the selection.
    /// </summary>
    public void OnClickUnEquipItem()
    {
        if (ItemSelected != null)
        {
            InventoryItemData _preItem = ListProfileItemCur.Find(r => r.instanceId == ItemSelected.instanceId);
            if (_preItem != null)
            {
                if (_preItem.itemDetail.IsEquip)
                {
                    _preItem.itemDetail.IsEquip = false;
                    // The grid is rebuilt only when the flag actually changed from equipped to
                    // unequipped.
                    RefeshListAllShowItem();
                }
            }
            // The slot is found by instance id, so an item that sits in no slot only has its list
            // flag touched.
            InventorySlotEquipItem _slotEquipItem = ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == ItemSelected.instanceId);
            if (_slotEquipItem != null)
            {
                if (_slotEquipItem.Type == EquipmentType.Weapon)
                {
                    ManualSingletonMono<ControllCharacterMenu>.Instance.RemoveWeapon(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0]);
                }
                else
                {
                    ManualSingletonMono<ControllCharacterMenu>.Instance
                        .RemoveEquipment(ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0], _slotEquipItem.Type);
                }
                _slotEquipItem.ClearData();
            }
            ItemSelected = null;
        }
        Go_PopupInfoItem.SetActive(false);
    }



    public void OnClickBtnSort()
    {
        SfxController.Sound.MenuBtnTap();
    }

    /// <summary>
    /// Before opening the upgrade screen, passes it the instance ids of items equipped on other
    /// characters and of every item now in this screen's slots. The list is appended to here and is
    /// not cleared by this method.
    /// </summary>
    public void OnClickBtnUpgradeItem()
    {
        SfxController.Sound.MenuBtnTap();
        if (ItemSelected != null)
        {
            for (int i = 0; i < SGPlayersManager.PlayerMe.ItemsEquipped.Count; i++)
            {
                if (SGPlayersManager.PlayerMe.ItemsEquipped[i].idChar != InventoryUI.Instance.CharacterData.id)
                {
                    Go_UpgradeItemUI.ListItemEquipedCharacter.Add(SGPlayersManager.PlayerMe.ItemsEquipped[i].instanceId);
                }
            }
            for (int i = 0; i < ListItemSlotEquip.Count; i++)
            {
                if (ListItemSlotEquip[i].ItemSelected != null)
                {
                    Go_UpgradeItemUI.ListItemEquipedCharacter.Add(ListItemSlotEquip[i].ItemSelected.instanceId);
                }
            }

            Go_UpgradeItemUI.ItemSelected = ItemSelected;
            Go_UpgradeItemUI.gameObject.SetActive(true);
            // The upgrade object is activated before its animator receives the Idle trigger.
            Go_UpgradeItemUI.Ani_UpgradeItem.SetTrigger("Idle");
        }
        Go_PopupInfoItem.SetActive(false);
    }

    /// <summary>
    /// Rebuilds ListItemShow from the IsEquip flags, resizes or reinitialises the list view, and
    /// re-sorts. Pass true only when the view needs InitListView again.
    /// </summary>
    public void RefeshListAllShowItem(bool isChangeCount = false)
    {
        this.ListItemShow.Clear();
        this.ListItemShow = ListProfileItemCur.FindAll(r => r.itemDetail.IsEquip == false);
        int itemCount = ListItemShow.Count / mItemCountPerRow;
        if (ListItemShow.Count % mItemCountPerRow > 0) itemCount++;

        if (isChangeCount)
        {
            mLoopListView.InitListView(itemCount, OnGetItemByIndex);
        }
        else
        {
            mLoopListView.SetListItemCount(itemCount, false);
        }
        SortListItem();
    }

    /// <summary>
    /// The list view calls this for each visible row. It fills the four cells from ListItemShow and
    /// hides any cell past the end. Example: with 10 items, row 2 shows items 8 and 9 and hides
    /// cells 10 and 11.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        LoopListViewItem2 item = listView.NewListViewItem("InventoryRowCustom");
        InventoryItemRowCustom itemScript = item.GetComponent<InventoryItemRowCustom>();

        // Rows are reused from a pool, so the flag makes Init run only once per row object.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            itemScript.Init();
        }

        for (int i = 0; i < mItemCountPerRow; i++)
        {
            int itemIdx = index * mItemCountPerRow + i;
            if (itemIdx >= ListItemShow.Count)
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            InventoryItemData data = ListItemShow[itemIdx];
            if (data != null)
            {
                itemScript.mItemList[i].gameObject.SetActive(true);
                itemScript.mItemList[i].SetItemData(data, itemIdx);
            }
            else
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
            }
        }
        return item;
    }

    /// <summary>
    /// Equips the highest-ranked item according to GetItemHigh: one weapon on the Weapon tab, or
    /// one per armour slot on the Equipment tab. The candidates are the unequipped grid items of
    /// the matching type plus the slot's current item.
    /// </summary>
    public void OnclickAutoEquip()
    {
        SfxController.Sound.MenuBtnTap();

        if (TabSelected.Equals("Weapon"))
        {
            InventorySlotEquipItem _weaponEquip = ListItemSlotEquip.Find(r => r.Type == EquipmentType.Weapon);

            // Candidates come from ListItemShow, so only items not equipped anywhere compete with
            // the current slot item.
            List<InventoryItemData> _availableItemType = ListItemShow.FindAll(r => r.itemDetail.Type == EquipmentType.Weapon);
            if (_weaponEquip.ItemSelected != null)
            {
                _availableItemType.Add(_weaponEquip.ItemSelected);
            }

            InventoryItemData _weaponBest = GetItemHigh(_availableItemType);

            if (_weaponBest != null)
            {
                // The best item is equipped only when it differs from ItemSelected, not from the
                // slot item. If the current slot item wins while another item is selected, it is
                // re-equipped.
                if (ItemSelected == null || _weaponBest.instanceId != ItemSelected.instanceId)
                {
                    ItemSelected = _weaponBest;
                    EquipItem();
                }
            }
        }
        else if (TabSelected.Equals("Equipment"))
        {
            // Each EquipItem call below rebuilds ListItemShow, so later slots pick from the
            // refreshed list.
            for (int i = 0; i < ListItemSlotEquip.Count; i++)
            {
                if (ListItemSlotEquip[i].Type == EquipmentType.Helmet
                    || ListItemSlotEquip[i].Type == EquipmentType.Armor
                    || ListItemSlotEquip[i].Type == EquipmentType.Gloves
                    || ListItemSlotEquip[i].Type == EquipmentType.Boots
                    || ListItemSlotEquip[i].Type == EquipmentType.Accessory
                    )
                {
                    InventorySlotEquipItem _equip = ListItemSlotEquip[i];
                    List<InventoryItemData> _itemTemple = ListItemShow.FindAll(r => r.itemDetail.Type == ListItemSlotEquip[i].Type);
                    if (_equip.ItemSelected != null)
                    {
                        _itemTemple.Add(_equip.ItemSelected);
                    }

                    // A slot with no candidates and nothing equipped is skipped.
                    if (_itemTemple.Count == 0)
                        continue;

                    InventoryItemData _itemBest = GetItemHigh(_itemTemple);

                    if (_itemBest != null)
                    {
                        if (ItemSelected == null || _itemBest.instanceId != ItemSelected.instanceId)
                        {
                            ItemSelected = _itemBest;
                            EquipItem();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sorts the list it receives in place, since Listtemplate is the same reference, then returns
    /// the first element or null when the list is empty. The order is tier, then rarity, then
    /// level, then IDItem, each from high to low. Example: a tier 3, rarity 1 item beats a tier 2,
    /// rarity 5 item.
    /// </summary>
    InventoryItemData GetItemHigh(List<InventoryItemData> _ListItemTemple)
    {
        List<InventoryItemData> Listtemplate = _ListItemTemple;
        Listtemplate.Sort((a, b) =>
        {
            if (a.itemDetail.Tier == b.itemDetail.Tier)
            {
                if (a.itemDetail.Rarity == b.itemDetail.Rarity)
                {
                    if (a.itemDetail.Level == b.itemDetail.Level)
                    {
                        int idItem = a.itemDetail.IDItem.CompareTo(b.itemDetail.IDItem);
                        return -idItem;
                    }
                    else
                    {
                        int level = a.itemDetail.Level.CompareTo(b.itemDetail.Level);
                        return -level;
                    }
                }
                else
                {
                    int rarity = a.itemDetail.Rarity.CompareTo(b.itemDetail.Rarity);
                    return -rarity;
                }
            }
            else
            {
                int tier = a.itemDetail.Tier.CompareTo(b.itemDetail.Tier);
                return -tier;
            }
        });

        return Listtemplate.Count > 0 ? Listtemplate[0] : null;
    }
}
