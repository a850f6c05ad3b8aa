/*
 * Drives an item-upgrade panel with three modes for the selected inventory item: levelling by
 * feeding other items as material, star-up, and enhancing bonus attributes. In level mode the
 * chosen materials collect in ListItemDropMaterial. ChangeItemUpgrade turns them into exp, gold
 * and a predicted level, and CheckMaxUpgrade then sets the button, cost labels and animator
 * triggers from that shared state. The upgrade button sends one SGUNet request per mode, and its
 * callback writes the server result into the player inventory, equipped-item data and the other
 * inventory panels. ItemSelected has to be set before the panel is enabled, because most paths
 * here dereference it without a check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SuperScrollView;
using I2.Loc;
using RALNEREX.UnityNetwork;
using RALNEREX.PFLog;

public class UpgradeItemUI : MonoBehaviour
{
    /// <summary>
    /// Raised by LoadItems after the candidate list is rebuilt, with the class string that was
    /// loaded and whether the list view is being initialised.
    /// </summary>
    public System.Action<string, bool> OnCompleteLoadEquipmentUpgrade;
    /// <summary>
    /// Set in Awake only while it is still null, so the first instance to wake keeps the slot.
    /// </summary>
    public static UpgradeItemUI instance;
    /// <summary>
    /// Levels allowed per star: an item can level up to Star * 6, so a 2-star item stops at level
    /// 12 and needs a star-up before it can go further.
    /// </summary>
    public const int StarOneStep = 6;
    /// <summary>
    /// Virtual list whose rows each hold mItemCountPerRow material slots, filled on demand by
    /// OnGetItemByIndex.
    /// </summary>
    public LoopListView2 mLoopListView;
    /// <summary>
    /// Row width used both to turn the item count into a row count and to map a row index back to
    /// item indices.
    /// </summary>
    public const int mItemCountPerRow = 4;
    /// <summary>
    /// Candidate materials built by LoadItems from the inventory for the active class tab. It
    /// leaves out the selected item and any id in ListItemEquipedCharacter.
    /// </summary>
    public List<ItemUpgradeData> ListItemCur;
    public Camera cameraCharacterInventory;
    public InventoryItemData ItemSelected;
    /// <summary>
    /// Class tabs: index 0 maps to weapons, 1 to equipment, and 2 and 3 to an empty class. The code
    /// addresses indices 0 to 3 directly, so at least four toggles must be assigned.
    /// </summary>
    public List<Toggle> ListTabTypeItem;
    /// <summary>
    /// Materials the player has picked for a level upgrade. Select-all stops adding at 24, and it
    /// is cleared whenever the tab, the mode or the selected item changes.
    /// </summary>
    public List<ItemUpgradeData> ListItemDropMaterial;
    /// <summary>
    /// Set by ChangeItemUpgrade when the predicted level would reach the star cap. Select-all and
    /// the overflow warning in OnclickBtnUpgrade read it.
    /// </summary>
    public bool CheckMaxLevel;
    /// <summary>
    /// Exp predicted to be left over once the star cap is reached, shown in the overflow warning
    /// before a level upgrade.
    /// </summary>
    public int ExpSpill;
    /// <summary>
    /// Gold cost of the current material selection. It is summed in ChangeItemUpgrade and is still
    /// read by the level analytics before UpdateInfoItemSelected resets it.
    /// </summary>
    public int goldUpgrade;
    public Sprite[] ListBGRairy_Spr;
    public Text Txt_InfoName;
    public Text Txt_InfoLevel;
    public Text txt_InfoLevelEnhance;
    public GameObject[] Info_ListStar;
    public Text Txt_InfoExp;
    public Text Txt_detail;
    public Image Img_Item_Background;
    public Image Img_Item_boder;
    public Image Img_BG;
    public LineInfoUpgrade[] ListLineInfo;
    public GameObject Go_ListAttributeLevel;
    public Button Btn_Upgrade;
    public Button Btn_SlotMaterial;
    public Toggle Tog_SelectAll;
    public Toggle Tog_UpgradeNomal;
    public Toggle Tog_UpgradeEnhance;
    public Toggle Tog_TabUpgradeLevelAndStar;
    public Toggle Tog_TabUpgradeEnhance;
    public Image Img_Icon;
    public Image Img_ExpCurrent;
    public Image Img_ExpNextUpgrade;
    public Image Img_IconDrag;
    /// <summary>
    /// Scratch total for ChangeItemUpgrade: the exp gained from materials, then the pooled exp that
    /// the levelling loop draws down. After the loop it holds the negative remainder.
    /// </summary>
    public int valueUpgrade;
    public int NumberMaterials;
    public GameObject Go_ListItem;
    protected TypeUpgrade _typeUpgrade;
    public Text Txt_GoldUpgrade;
    public Text txt_UpgradeBtnLabel;
    public Image img_UpgradeCurrency;
    public Sprite Spr_Star;
    public Sprite Spr_UpLevel;
    /// <summary>
    /// False until the first FillterItem call has created the list view with InitListView. Later
    /// tab changes only resize the list.
    /// </summary>
    public bool initiative;
    public GameObject Go_Material1;
    public Text txt_Material1;
    /// <summary>
    /// Receives the Idle, ReadySmall, ReadyBig and Upgrade triggers that reflect whether an upgrade
    /// is possible and whether it would gain a level.
    /// </summary>
    [Space(10f)]
    public Animator Ani_UpgradeItem;
    /// <summary>
    /// Handle of the running exp-bar fill animation, kept so ShowExp can stop it before starting
    /// another.
    /// </summary>
    private Coroutine ShowExpCoroutine;
    /// <summary>
    /// Instance ids that LoadItems must not offer as material. The list is emptied in OnDisable.
    /// </summary>
    public List<string> ListItemEquipedCharacter = new List<string>();

    /// <summary>
    /// Mode of the panel. Entering Level through the setter resets the animator to Idle, but the
    /// other modes leave the trigger state alone.
    /// </summary>
    public TypeUpgrade typeUpgrade
    {
        get
        {
            return _typeUpgrade;
        }
        set
        {
            _typeUpgrade = value;
            if (value == TypeUpgrade.Level)
            {
                Ani_UpgradeItem.SetTrigger("Idle");
            }
        }
    }

    /// <summary>
    /// Registers every UI listener once. Later code drives the panel by flipping these toggles, so
    /// the wiring has to exist before OnEnable runs.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        Tog_SelectAll.onValueChanged.AddListener(OnClickTogSelectAll);
        ListItemCur = new List<ItemUpgradeData>();
        ListItemDropMaterial = new List<ItemUpgradeData>();
        for (int i = 0; i < ListTabTypeItem.Count; i++)
        {
            // Reacts only to a tab turning on. It reloads the material list only after the first
            // load has set initiative, then refreshes the cost display with the "-" placeholder.
            ListTabTypeItem[i].onValueChanged.AddListener((bool on) =>
            {
                if (on)
                {
                    if (initiative)
                    {
                        FillterItem();
                    }
                    CheckMaxUpgrade("-");
                }
            });
        }
        // The mode toggles also act only on turning on. SwitchUpgrade(2) selects enhance and
        // SwitchUpgrade(0) selects level, which may turn into star.
        Tog_UpgradeEnhance.onValueChanged.AddListener((bool on) =>
        {
            if (on)
            {
                SwitchUpgrade(2, true);
            }
        });
        Tog_UpgradeNomal.onValueChanged.AddListener((bool on) =>
        {
            if (on)
            {
                SwitchUpgrade(0, true);
            }
        });
        Btn_Upgrade.onClick.AddListener(OnclickBtnUpgrade);
    }

    /// <summary>
    /// Turns the inventory character camera off while the panel is shown. OnDisable turns it back
    /// on.
    /// </summary>
    private void OnEnable()
    {
        NumberMaterials = 0;
        if (cameraCharacterInventory.isActiveAndEnabled)
        {
            cameraCharacterInventory.enabled = false;
        }
        // Rebuilds the item info, and through it the mode layout, before the mode toggle is set
        // below.
        UpdateInfoItemSelected(true);
        // Items whose BonusAttr string is empty have no bonus stats to enhance, so the enhance
        // toggle is hidden. When no item is selected the else branch leaves it visible.
        if (ItemSelected != null && ItemSelected.itemDetail.BonusAttr.Length == 0)
        {
            Tog_UpgradeEnhance.gameObject.SetActive(false);
        }
        else
        {
            Tog_UpgradeEnhance.gameObject.SetActive(true);
        }
        // A Unity Toggle raises onValueChanged only when isOn actually changes, so
        // SwitchUpgrade(0) runs from here only if the normal toggle was off.
        Tog_UpgradeNomal.isOn = true;
    }

    /// <summary>
    /// Waits 0.3 seconds of scaled time, then returns the animator to Idle.
    /// </summary>
    private IEnumerator Idle()
    {
        yield return new WaitForSeconds(0.3f);
        Ani_UpgradeItem.SetTrigger("Idle");
    }

    /// <summary>
    /// Undoes OnEnable: restores the inventory camera, drops the exclusion list and selection, and
    /// unticks select-all. If select-all was on, unticking it also clears the IsEquip flags through
    /// its listener.
    /// </summary>
    private void OnDisable()
    {
        SfxController.Sound.BtnCancel();
        cameraCharacterInventory.enabled = true;
        ListItemEquipedCharacter.Clear();
        ListItemDropMaterial.Clear();
        Tog_SelectAll.isOn = false;
    }

    /// <summary>
    /// Refreshes costs and button state with no gold figure, shown as "-".
    /// </summary>
    public void MaterialChanged()
    {
        CheckMaxUpgrade("-");
    }

    /// <summary>
    /// Bulk-selects materials in level mode only. It walks ListItemCur and takes only items with
    /// Rarity 0 or below that are not already chosen. After each addition ChangeItemUpgrade runs
    /// again, so CheckMaxLevel stays current. The walk stops at the next eligible item once 24 are
    /// chosen or the predicted level has hit the star cap. For example, with 30 eligible items, 24
    /// are added and the 25th ends the loop.
    /// </summary>
    public void OnClickTogSelectAll(bool isOn)
    {
        SfxController.Sound.MenuBtnTap();
        if (typeUpgrade != TypeUpgrade.Level)
        {
            return;
        }
        if (isOn)
        {
            for (int i = 0; i < ListItemCur.Count; i++)
            {
                if (ListItemCur[i].itemDetail.Rarity <= 0)
                {
                    // This check runs before an item is added, so the selection can reach 24 but
                    // never goes past it.
                    if (ListItemDropMaterial.Count >= 24)
                    {
                        ChangeItemUpgrade();
                        mLoopListView.RefreshAllShownItem();
                        return;
                    }
                    // Once the previous addition made the prediction reach the star cap, further
                    // material would only add overflow exp, so selection stops.
                    if (CheckMaxLevel)
                    {
                        ChangeItemUpgrade();
                        mLoopListView.RefreshAllShownItem();
                        return;
                    }
                    if (!ListItemDropMaterial.Contains(ListItemCur[i]))
                    {
                        ListItemDropMaterial.Add(ListItemCur[i]);
                        // IsEquip on the candidate record marks it as selected for the list view.
                        // Unticking select-all clears it again.
                        ListItemCur[i].IsEquip = true;
                        ChangeItemUpgrade();
                    }
                }
            }
        }
        else
        {
            // Unticking clears every selection flag and the totals, then recomputes so the exp
            // preview and labels fall back to the unselected state.
            foreach (ItemUpgradeData item in ListItemCur)
            {
                item.IsEquip = false;
            }
            ListItemDropMaterial.Clear();
            CheckMaxLevel = false;
            ExpSpill = 0;
            goldUpgrade = 0;
            ChangeItemUpgrade();
        }
        mLoopListView.RefreshAllShownItem();
    }

    public void OnTapSwitch()
    {
        SfxController.Sound.TapSwitch();
    }

    /// <summary>
    /// Disables the button first so repeated clicks cannot send a second request. CheckMaxUpgrade
    /// in the callbacks decides whether it becomes interactable again.
    /// </summary>
    public void OnclickBtnUpgrade()
    {
        SfxController.Sound.BtnConfirm();
        Btn_Upgrade.interactable = false;
        Ani_UpgradeItem.SetTrigger("Idle");
        if (typeUpgrade == TypeUpgrade.Level)
        {
            // Gold is checked on the client before any request. The return leaves the button
            // disabled until something calls CheckMaxUpgrade.
            if (goldUpgrade > SGPlayersManager.PlayerMe.Property.Gold)
            {
                UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_200);
                return;
            }
            // If the selection would push past the star cap with exp left over, the player
            // confirms losing ExpSpill. Only the OK answer sends the request.
            if (CheckMaxLevel && ExpSpill > 0)
            {
                UIManager.ShowMessage(string.Format(ScriptLocalization.UI_UPGRADE_EXCEED_EXP, ExpSpill), string.Empty, MessageBox.Buttons.OKCancel, (MessageBox.DialogResult call) =>
                {
                    if (call == MessageBox.DialogResult.Ok)
                    {
                        Function_Upgrade_Level();
                    }
                    return true;
                });
            }
            else
            {
                Function_Upgrade_Level();
            }
        }
        else if (typeUpgrade == TypeUpgrade.Star)
        {
            Function_Upgrade_Star();
        }
        else if (typeUpgrade == TypeUpgrade.Enhance)
        {
            Function_Upgrade_Enhance();
        }
        Ani_UpgradeItem.SetTrigger("Upgrade");
    }

    /// <summary>
    /// Sends the level-up request with the ids of all chosen materials. Nothing is sent when no
    /// material is chosen or no item is selected.
    /// </summary>
    private void Function_Upgrade_Level()
    {
        List<string> materialIds = new List<string>();
        for (int i = 0; i < ListItemDropMaterial.Count; i++)
        {
            materialIds.Add(ListItemDropMaterial[i].id);
        }
        if (ItemSelected != null && materialIds != null && materialIds.Count > 0)
        {
            // The callback ignores every state other than Completed. The 10f argument is passed to
            // the request, and the other handlers use the same pair of values.
            ManualSingletonMono<SGUNet>.Instance.Request<EquipmentUpgradeLvResponse>(new EquipmentUpgradeLvRequest(ItemSelected.instanceId, materialIds), (res, state, unit) =>
            {
                if (state != SGURequestUnit.State.Completed)
                {
                    return;
                }
                CheckMaxUpgrade("-");
                string message = "Error!";
                if (res.ErrorCode == ErrorCode.Success)
                {
                    message = "Upgrade LV Item success!";
                    valueUpgrade = 0;
                    // Writes the server level and exp into the inventory entry and the
                    // equipped-item data, which is kept as strings, so other screens see the new
                    // values.
                    SGPlayersManager.PlayerMe.Inventory.listItems[res.ItemInstenceID].Level = res.Item_Level;
                    SGPlayersManager.PlayerMe.Inventory.listItems[res.ItemInstenceID].Exp = res.Item_Exp;
                    GeneralItemEquipped equipped = SGPlayersManager.PlayerMe.ItemsEquipped.Find(r => r.instanceId == res.ItemInstenceID);
                    if (equipped != null)
                    {
                        equipped.customData["item_level"] = res.Item_Level.ToString();
                    }
                    // Removes each consumed material that the server reports, from the candidate
                    // list and from the inventory, so it cannot be offered again.
                    for (int i = 0; i < res.ItemMaterials.Count; i++)
                    {
                        string materialId = res.ItemMaterials[i];
                        ItemUpgradeData material = ListItemCur.Find(r => r.id == materialId);
                        ListItemCur.Remove(material);
                        SGPlayersManager.PlayerMe.Inventory.listItems.Remove(materialId);
                    }
                    // Invokes the listener directly rather than setting isOn, so EquipmentUI
                    // refreshes even when its first tab is already on.
                    EquipmentUI.Instance.Tog_UI[0].onValueChanged.Invoke(true);
                    // Row count is the item count divided by 4, rounded up. For example, 9 items
                    // give 2 full rows plus 1 leftover, which makes 3 rows.
                    int rowCount = ListItemCur.Count / mItemCountPerRow;
                    if (ListItemCur.Count % mItemCountPerRow > 0)
                    {
                        rowCount++;
                    }
                    mLoopListView.SetListItemCount(rowCount, false);
                    mLoopListView.RefreshAllShownItem();
                    // ItemSelected is updated before UpdateInfoItemSelected so the panel redraws
                    // with the new level and exp.
                    ItemSelected.itemDetail.Level = res.Item_Level;
                    ItemSelected.itemDetail.Exp = res.Item_Exp;
                    LogEvent.UpgradeLevelEquipment(ItemSelected.itemDetail.ItemName, res.Item_Level);
                    // The analytics calls read goldUpgrade and must stay before
                    // UpdateInfoItemSelected, which resets it to 0.
                    ADAnalytic.EquipmentLevelUpgrade(ItemSelected.itemDetail.IDItem, goldUpgrade, res.Item_Level);
                    ADAnalytic.SpendVirtualCurrency("Upgrade Equipment Level", ItemSelected.instanceId, ItemSelected.itemDetail.ItemName, "GO", "Coin", goldUpgrade);
                    // Passing false keeps the current class tab instead of switching back to the
                    // weapon tab.
                    UpdateInfoItemSelected(false);
                    // Unticking select-all fires its listener only if it was ticked. That listener
                    // clears the selection flags on the remaining candidates.
                    Tog_SelectAll.isOn = false;
                    // If the item sits in an inventory equip slot, that slot's copy is updated too
                    // and handed back to EquipmentUI so its view refreshes.
                    InventorySlotEquipItem slot = InventoryUI.Instance.ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == res.ItemInstenceID);
                    if (slot != null)
                    {
                        slot.ItemSelected.itemDetail.Level = res.Item_Level;
                        slot.ItemSelected.itemDetail.Exp = res.Item_Exp;
                        slot.SetDataSlot(slot.ItemSelected);
                        EquipmentUI.Instance.ItemSelected = ItemSelected;
                        EquipmentUI.Instance.OnClickEquipItem();
                    }
                }
                else
                {
                    message = "Upgrade LV item Error: " + (int)res.ErrorCode;
                    Debug.LogError(message);
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
                UIManager.ShowMessage(message);
            }, 10f, 0f);
        }
    }

    /// <summary>
    /// Star-up sends only the item id, with no materials.
    /// </summary>
    private void Function_Upgrade_Star()
    {
        ManualSingletonMono<SGUNet>.Instance.Request<EquipmentUpgradeStarResponse>(new EquipmentUpgradeStarRequest(ItemSelected.instanceId), (res, state, unit) =>
        {
            if (state != SGURequestUnit.State.Completed)
            {
                return;
            }
            string message = "Error!";
            if (res.ErrorCode == ErrorCode.Success)
            {
                message = "Item has been star up to " + res.Item_Star;
                SGPlayersManager.PlayerMe.Inventory.listItems[res.ItemInstenceID].Star = res.Item_Star;
                GeneralItemEquipped equipped = SGPlayersManager.PlayerMe.ItemsEquipped.Find(r => r.instanceId == res.ItemInstenceID);
                if (equipped != null)
                {
                    equipped.customData["item_star"] = res.Item_Star.ToString();
                }
                EquipmentUI.Instance.Tog_UI[0].onValueChanged.Invoke(true);
                ItemSelected.itemDetail.Star = res.Item_Star;
                UpdateInfoItemSelected(false);
                InventorySlotEquipItem slot = InventoryUI.Instance.ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == res.ItemInstenceID);
                if (slot != null)
                {
                    slot.ItemSelected.itemDetail.Star = res.Item_Star;
                    slot.SetDataSlot(slot.ItemSelected);
                    EquipmentUI.Instance.ItemSelected = ItemSelected;
                    EquipmentUI.Instance.OnClickEquipItem();
                }
                // After a star-up the cap rises by 6, so level mode usually becomes available
                // again. For example, star 2 at level 12 becomes star 3 with a cap of 18, and
                // SwitchUpgrade(0) stays in Level.
                SwitchUpgrade(0, true);
            }
            else
            {
                message = "Upgrade LV item Error: " + (int)res.ErrorCode;
                Debug.LogError(message);
                ServerErrorHandler.HandleError(res.ErrorCode);
            }
            UIManager.ShowMessage(message);
        }, 10f, 0f);
    }

    /// <summary>
    /// Enhance. The previous enhance level and both costs are captured before the request, because
    /// the callback raises BonusAttrLevel and a later lookup would give the next level's costs.
    /// </summary>
    private void Function_Upgrade_Enhance()
    {
        int oldLevel = ItemSelected.itemDetail.BonusAttrLevel;
        int costMaterial = GetMaterialNeeded();
        int costGold = GetCostGoldEnhance();
        ManualSingletonMono<SGUNet>.Instance.Request<EquipmentUpgradeEnhanceResponse>(new EquipmentUpgradeEnhanceRequest(ItemSelected.instanceId), (res, state, unit) =>
        {
            if (state != SGURequestUnit.State.Completed)
            {
                return;
            }
            string message = "Error";
            if (res.ErrorCode == ErrorCode.Success)
            {
                message = "Upgrade enhance Item success!";
                SGPlayersManager.PlayerMe.Inventory.listItems[res.ItemInstenceID].BonusAttrLevel = res.Item_Attribute_level;
                GeneralItemEquipped equipped = SGPlayersManager.PlayerMe.ItemsEquipped.Find(r => r.instanceId == res.ItemInstenceID);
                if (equipped != null)
                {
                    equipped.customData["bonusAttrLevel"] = res.Item_Attribute_level.ToString();
                }
                EquipmentUI.Instance.Tog_UI[0].onValueChanged.Invoke(true);
                mLoopListView.RefreshAllShownItem();
                ItemSelected.itemDetail.BonusAttrLevel = res.Item_Attribute_level;
                // The display shows BonusAttrLevel minus one: level 3 shows "+2", and level 1 or
                // below shows nothing.
                txt_InfoLevelEnhance.text = ItemSelected.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}", ItemSelected.itemDetail.BonusAttrLevel - 1) : string.Empty;
                // Because the mode is still Enhance, UpdateInfoItemSelected goes through
                // SwitchUpgrade(2), which rebuilds the bonus-stat lines for the new level.
                UpdateInfoItemSelected(true);
                InventorySlotEquipItem slot = InventoryUI.Instance.ListItemSlotEquip.Find(r => r.ItemSelected != null && r.ItemSelected.instanceId == res.ItemInstenceID);
                if (slot != null)
                {
                    slot.ItemSelected.itemDetail.BonusAttrLevel = res.Item_Attribute_level;
                    slot.SetDataSlot(slot.ItemSelected);
                    EquipmentUI.Instance.ItemSelected = ItemSelected;
                    EquipmentUI.Instance.OnClickEquipItem();
                }
                LogEvent.EnhanceEquipment(ItemSelected.itemDetail.ItemName, res.Item_Attribute_level);
                ADAnalytic.EquipmentEnhanceUpgrade(ItemSelected.itemDetail.IDItem, costGold, costMaterial, res.Item_Attribute_level, oldLevel);
                ADAnalytic.SpendVirtualCurrency("Enhance Equipment", ItemSelected.instanceId, ItemSelected.itemDetail.ItemName, "GO", "Coin", costGold);
                ADAnalytic.SpendVirtualCurrency("Enhance Equipment", ItemSelected.instanceId, ItemSelected.itemDetail.ItemName, "M1", "Battle Essence", costMaterial);
            }
            else
            {
                message = "Upgrade LV item Error: " + (int)res.ErrorCode;
                Debug.LogError(message);
                ServerErrorHandler.HandleError(res.ErrorCode);
            }
            // Runs on success and on error, so the button and costs are recomputed either way.
            CheckMaxUpgrade("-");
            UIManager.ShowMessage(message);
        }, 10f, 0f);
    }

    /// <summary>
    /// Refreshes the name, description, level, enhance suffix, stars and rarity art of the selected
    /// item. It then picks the mode layout and finally drops any pending material selection. It
    /// does nothing when no item is selected.
    /// </summary>
    public void UpdateInfoItemSelected(bool isSwapTab = true)
    {
        if (ItemSelected == null)
        {
            return;
        }
        // The class string decides which config the name comes from. Any class other than Weapon
        // or Equipment leaves the name and description texts unchanged.
        string itemClass = ADSharedUtils.GetItemClassById(ItemSelected.itemDetail.IDItem.ToString());
        if (itemClass.Equals("Weapon"))
        {
            ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(ItemSelected.itemDetail.IDItem);
            Txt_InfoName.text = LocalizationManager.GetLocalizeWithName(weapon.displayName);
            Txt_detail.text = LocalizationManager.GetLocalizeWithDesc(weapon.displayName);
        }
        else if (itemClass.Equals("Equipment"))
        {
            ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(ItemSelected.itemDetail.IDItem);
            Txt_InfoName.text = LocalizationManager.GetLocalizeWithName(equipment.displayName);
            Txt_detail.text = LocalizationManager.GetLocalizeWithDesc(equipment.displayName);
        }
        Txt_InfoLevel.text = string.Format("{0}: {1}", ScriptLocalization.UI_LEVEL, ItemSelected.itemDetail.Level.ToString());
        txt_InfoLevelEnhance.text = ItemSelected.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}", ItemSelected.itemDetail.BonusAttrLevel - 1) : string.Empty;
        // Activates the first Star star icons. For example, Star 3 with five icons shows three.
        for (int i = 0; i < Info_ListStar.Length; i++)
        {
            Info_ListStar[i].SetActive(i < ItemSelected.itemDetail.Star);
        }
        // Rarity art is looked up by the enum name of the rarity number. A missing sprite keeps
        // the previous one.
        Sprite background = SGResourceManager.GetRarityBackground(((ItemRarity)ItemSelected.itemDetail.Rarity).ToString());
        if (background != null)
        {
            Img_Item_Background.sprite = background;
        }
        Sprite frame = SGResourceManager.GetRarityFrames(((ItemRarity)ItemSelected.itemDetail.Rarity).ToString());
        if (frame != null)
        {
            Img_Item_boder.sprite = frame;
        }
        // In level or star mode the layout is chosen from the star cap: Level below Star * 6 gives
        // level mode and Level equal to it gives star mode. Every other mode re-enters enhance
        // with the tab switch forced.
        if (typeUpgrade == TypeUpgrade.Level || typeUpgrade == TypeUpgrade.Star)
        {
            if (ItemSelected.itemDetail.Level != ItemSelected.itemDetail.Star * StarOneStep)
            {
                SwitchUpgrade(0, isSwapTab);
            }
            else
            {
                SwitchUpgrade(1, isSwapTab);
            }
        }
        else
        {
            SwitchUpgrade(2, true);
        }
        // These resets run after SwitchUpgrade, so any selection state built during the switch is
        // discarded here.
        ExpSpill = 0;
        goldUpgrade = 0;
        ListItemDropMaterial.Clear();
    }

    /// <summary>
    /// Lays out the panel for a mode: 0 is Level, 1 is Star and 2 is Enhance, by cast to
    /// TypeUpgrade. It sets the icon, tabs, material slot, exp bar and stat lines, and in level
    /// mode reloads the material list. isSwapTab only affects level mode, where it moves the tab
    /// back to weapons.
    /// </summary>
    public void SwitchUpgrade(int type, bool isSwapTab = true)
    {
        UpdateTextUpgradeTo(-1);
        typeUpgrade = (TypeUpgrade)type;
        CheckMaxUpgrade("-");
        Ani_UpgradeItem.SetTrigger("Idle");
        // A level request for an item already at its star cap is turned into a star request. For
        // example, star 1 at level 6 goes to the Star layout.
        if (type == 0 && ItemSelected.itemDetail.Level == ItemSelected.itemDetail.Star * StarOneStep)
        {
            typeUpgrade = TypeUpgrade.Star;
        }
        if (ItemSelected.itemDetail.Type == EquipmentType.Weapon)
        {
            ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(ItemSelected.itemDetail.IDItem);
            Img_Icon.sprite = SGResourceManager.GetWeaponIcon(weapon.icon);
        }
        else
        {
            ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(ItemSelected.itemDetail.IDItem);
            Img_Icon.sprite = SGResourceManager.GetEquipmentIcon(equipment.icon);
        }
        ClearListLineInfo();
        // Level layout: the class tabs are usable, the star/enhance tab is not, and the material
        // slot is hidden because materials come from the list.
        if (typeUpgrade == TypeUpgrade.Level)
        {
            if (isSwapTab)
            {
                ChangeTabUI(0);
            }
            Go_ListItem.SetActive(true);
            ListTabTypeItem[0].interactable = true;
            ListTabTypeItem[1].interactable = true;
            ListTabTypeItem[2].interactable = true;
            ListTabTypeItem[3].interactable = false;
            Img_ExpCurrent.transform.parent.gameObject.SetActive(true);
            Btn_SlotMaterial.gameObject.SetActive(false);
            Img_IconDrag.gameObject.SetActive(false);
            Btn_SlotMaterial.gameObject.SetActive(false);
            ConfigEquipmentUpgradeRecord upgradeConfig = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(ItemSelected.itemDetail.Level);
            int expNeeded = upgradeConfig.GetExpUpgrade(ItemSelected.itemDetail.Tier, ItemSelected.itemDetail.Rarity);
            // A required exp of 0 marks the final level, and the localized max text replaces the
            // number.
            Txt_InfoExp.text = string.Format("{0}/{1}", ItemSelected.itemDetail.Exp, expNeeded > 0 ? expNeeded.ToString() : ScriptLocalization.ABILITY_MAX);
            Img_ExpCurrent.fillAmount = (float)ItemSelected.itemDetail.Exp / (float)expNeeded;
            // Animates the preview bar back to empty, since no material is chosen yet.
            ShowExp(0f);
            SetInfo_UpgradeLevel(ItemSelected, -1);
            Tog_SelectAll.gameObject.SetActive(true);
            // Reloads candidates for the tab that is on and clears the selection.
            FillterItem();
            Go_ListAttributeLevel.SetActive(true);
        }
        else if (typeUpgrade == TypeUpgrade.Star)
        {
            ChangeTabUI(3);
            Go_ListItem.SetActive(false);
            ListTabTypeItem[0].interactable = false;
            ListTabTypeItem[1].interactable = false;
            ListTabTypeItem[2].interactable = false;
            ListTabTypeItem[3].interactable = true;
            Btn_SlotMaterial.gameObject.SetActive(true);
            Img_IconDrag.sprite = Spr_Star;
            Img_IconDrag.gameObject.SetActive(true);
            Img_ExpCurrent.transform.parent.gameObject.SetActive(false);
            ChangeTabUI(3);
            ConfigEquipmentStarAndTierRecord starConfig = SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(ItemSelected.itemDetail.Star);
            Btn_SlotMaterial.GetComponentInChildren<Text>().text = string.Format("{0}\n{1}/{2}", ScriptLocalization.INV_MATERIAL, 0, starConfig.GetMaterialUpgradeStar(ItemSelected.itemDetail.Tier));
            Tog_SelectAll.gameObject.SetActive(false);
            Go_ListAttributeLevel.SetActive(false);
        }
        else
        {
            // Enhance layout. An item without bonus attributes gets a notice, and OK sends the
            // player back to the level/star tab.
            ChangeTabUI(3);
            if (ItemSelected.itemDetail.BonusAttr.Length == 0)
            {
                UIManager.ShowMessage(ScriptLocalization.UI_UPGRADE_NO_SUBSTATS, string.Empty, MessageBox.Buttons.OK, (MessageBox.DialogResult call) =>
                {
                    if (call == MessageBox.DialogResult.Ok)
                    {
                        Tog_TabUpgradeLevelAndStar.isOn = true;
                        Ani_UpgradeItem.SetTrigger("Idle");
                    }
                    return true;
                });
            }
            Go_ListItem.SetActive(false);
            ListTabTypeItem[0].interactable = false;
            ListTabTypeItem[1].interactable = false;
            ListTabTypeItem[2].interactable = false;
            ListTabTypeItem[3].interactable = true;
            Btn_SlotMaterial.gameObject.SetActive(true);
            Img_ExpCurrent.transform.parent.gameObject.SetActive(false);
            Img_IconDrag.gameObject.SetActive(false);
            ClearListLineInfo();
            if (ItemSelected.itemDetail.BonusAttr.Length > 0)
            {
                // BonusAttr is a JSON object of stat name to integer. The current and next enhance
                // levels are both resolved so each line can show the value and its gain.
                Dictionary<string, int> bonusAttr = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemSelected.itemDetail.BonusAttr);
                BonusAttribute currentBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel);
                Dictionary<string, float> currentValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(currentBonus);
                BonusAttribute nextBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel + 1);
                Dictionary<string, float> nextValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(nextBonus);
                int line = 0;
                // Fills up to three lines. Each line is hidden before the limit check, so slot 3,
                // if present, stays hidden.
                foreach (KeyValuePair<string, float> stat in currentValues)
                {
                    ListLineInfo[line].gameObject.SetActive(false);
                    if (line == 3)
                    {
                        break;
                    }
                    ListLineInfo[line].gameObject.SetActive(true);
                    ListLineInfo[line].SetData(LocalizationManager.GetLocalizeWithInvKey(stat.Key), stat.Value.ToString(), (nextValues[stat.Key] - stat.Value).ToString(), true, IsMaxEnhance());
                    ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(stat.Key);
                    line++;
                }
            }
            Tog_SelectAll.gameObject.SetActive(false);
            Go_ListAttributeLevel.SetActive(true);
        }
    }

    /// <summary>
    /// Turns every class tab off and then the chosen one on. The chosen tab therefore switches on
    /// even if it was on before, which fires its listener with true.
    /// </summary>
    private void ChangeTabUI(int index)
    {
        ListTabTypeItem[0].isOn = false;
        ListTabTypeItem[1].isOn = false;
        ListTabTypeItem[2].isOn = false;
        ListTabTypeItem[3].isOn = false;
        ListTabTypeItem[index].isOn = true;
    }

    /// <summary>
    /// Hides every stat line. Each layout calls this before filling only the lines it needs.
    /// </summary>
    private void ClearListLineInfo()
    {
        for (int i = 0; i < ListLineInfo.Length; i++)
        {
            ListLineInfo[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the material counter and stat preview after the owned materials change. Star shows
    /// owned Material1 against the star cost. Enhance shows owned against the enhance cost and
    /// refreshes the gold label.
    /// </summary>
    public void ChangedMaterials()
    {
        ClearListLineInfo();
        if (typeUpgrade == TypeUpgrade.Star)
        {
            ConfigEquipmentStarAndTierRecord starConfig = SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(ItemSelected.itemDetail.Star);
            Btn_SlotMaterial.GetComponentInChildren<Text>().text = string.Format("{0}\n{1}/{2}", ScriptLocalization.INV_MATERIAL, SGPlayersManager.PlayerMe.Property.Material1, starConfig.GetMaterialUpgradeStar(ItemSelected.itemDetail.Tier));
        }
        else if (typeUpgrade == TypeUpgrade.Enhance)
        {
            // At the enhance cap the lines are filled with the stat name and the difference
            // between the next and current values, with no second figure, and the method returns
            // before the cost labels.
            if (IsMaxEnhance())
            {
                if (ItemSelected.itemDetail.BonusAttr.Length > 0)
                {
                    Dictionary<string, int> bonusAttr = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemSelected.itemDetail.BonusAttr);
                    BonusAttribute currentBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel);
                    Dictionary<string, float> currentValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(currentBonus);
                    BonusAttribute nextBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel + 1);
                    Dictionary<string, float> nextValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(nextBonus);
                    ClearListLineInfo();
                    int line = 0;
                    foreach (KeyValuePair<string, float> stat in currentValues)
                    {
                        if (line == 3)
                        {
                            break;
                        }
                        ListLineInfo[line].SetData(LocalizationManager.GetLocalizeWithInvKey(stat.Key), (nextValues[stat.Key] - stat.Value).ToString(), null, false, false);
                        ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(stat.Key);
                        line++;
                    }
                }
                return;
            }
            // Enhance cost rows are indexed by BonusAttrLevel plus rarity minus one, clamped to
            // 0–15. For example, rarity 3 at BonusAttrLevel 2 reads row 4, and rarity 0 at level 2
            // reads row 2.
            ConfigEquipmentEnhanceRecord enhanceConfig = SGConfigManager.configEquipmentEnhance.GetConfigByLevel(ItemSelected.itemDetail.BonusAttrLevel + Mathf.Clamp(ItemSelected.itemDetail.Rarity - 1, 0, 15));
            Btn_SlotMaterial.GetComponentInChildren<Text>().text = string.Format("{0}\n{1}/{2}", ScriptLocalization.INV_MATERIAL, SGPlayersManager.PlayerMe.Property.Material1, enhanceConfig.GetMaterialUpgrade(ItemSelected.itemDetail.Tier));
            // The gain preview is drawn only when the player holds more than the material and gold
            // cost and the item has bonus attributes.
            if (SGPlayersManager.PlayerMe.Property.Material1 > enhanceConfig.GetMaterialUpgrade(ItemSelected.itemDetail.Tier) && SGPlayersManager.PlayerMe.Property.Gold > enhanceConfig.GetGoldUpgrade(ItemSelected.itemDetail.Tier) && ItemSelected.itemDetail.BonusAttr.Length > 0)
            {
                Dictionary<string, int> bonusAttr = PlayFab.Json.JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemSelected.itemDetail.BonusAttr);
                BonusAttribute currentBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel);
                Dictionary<string, float> currentValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(currentBonus);
                BonusAttribute nextBonus = ADSharedUtils.GetBonusAttributes(ItemSelected.itemDetail.IDItem, bonusAttr, ItemSelected.itemDetail.BonusAttrLevel + 1);
                Dictionary<string, float> nextValues = ADSharedUtils.GetBonusAttributesValue_Dictionary(nextBonus);
                ClearListLineInfo();
                int line = 0;
                foreach (KeyValuePair<string, float> stat in currentValues)
                {
                    if (line == 3)
                    {
                        break;
                    }
                    ListLineInfo[line].SetData(LocalizationManager.GetLocalizeWithInvKey(stat.Key), stat.Value.ToString(), (nextValues[stat.Key] - stat.Value).ToString(), true, false);
                    ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(stat.Key);
                    line++;
                }
            }
            Txt_GoldUpgrade.text = enhanceConfig.GetGoldUpgrade(ItemSelected.itemDetail.Tier).ToString();
        }
        CheckMaxUpgrade("-");
    }

    /// <summary>
    /// Recomputes the level-mode preview from ListItemDropMaterial: the exp and gold totals, the
    /// exp text and bar, the predicted level, the stat lines, the button label and the animator
    /// state. CheckMaxUpgrade runs last, so its interactable state and Idle trigger override the
    /// ones set here.
    /// </summary>
    public void ChangeItemUpgrade()
    {
        valueUpgrade = 0;
        goldUpgrade = 0;
        CheckMaxLevel = false;
        // Each material is valued by its own level's config row for its tier and rarity. The same
        // value goes into both totals, so the gold cost equals the exp gained.
        for (int i = 0; i < ListItemDropMaterial.Count; i++)
        {
            ConfigEquipmentUpgradeRecord materialConfig = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(ListItemDropMaterial[i].itemDetail.Level);
            valueUpgrade += materialConfig.GetValueUpgrade(ListItemDropMaterial[i].itemDetail.Tier, ListItemDropMaterial[i].itemDetail.Rarity);
            goldUpgrade += materialConfig.GetValueUpgrade(ListItemDropMaterial[i].itemDetail.Tier, ListItemDropMaterial[i].itemDetail.Rarity);
        }
        ConfigEquipmentUpgradeRecord upgradeConfig = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(ItemSelected.itemDetail.Level);
        int expNeeded = upgradeConfig.GetExpUpgrade(ItemSelected.itemDetail.Tier, ItemSelected.itemDetail.Rarity);
        // Text reads current exp, the gain, then the requirement. For example, "20+100/50", or the
        // max text in place of the requirement when it is 0.
        Txt_InfoExp.text = string.Format("{0}{1}/{2}", ItemSelected.itemDetail.Exp, valueUpgrade > 0 ? "+" + valueUpgrade : string.Empty, expNeeded > 0 ? expNeeded.ToString() : ScriptLocalization.ABILITY_MAX);
        ShowExp((float)(ItemSelected.itemDetail.Exp + valueUpgrade) / (float)expNeeded);
        if (ListItemDropMaterial.Count > 0)
        {
            // Current exp joins the pool only when materials exist, so an item with leftover exp
            // and no selection predicts no level-up.
            valueUpgrade += ItemSelected.itemDetail.Exp;
        }
        if (valueUpgrade > 0)
        {
            bool keepLevelling = true;
            int nextLevel = ItemSelected.itemDetail.Level;
            // Spends the pool one level at a time and advances while it stays non-negative and the
            // level is below Star * 6. Example: level 3, exp 20, gain 100, needs of 50 and 60, cap
            // 6. The pool of 120 drops to 70 (level 4), then to 10 (level 5), and the next need
            // leaves it negative, so the prediction stops at 5.
            while (keepLevelling)
            {
                ConfigEquipmentUpgradeRecord levelConfig = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(nextLevel);
                valueUpgrade -= levelConfig.GetExpUpgrade(ItemSelected.itemDetail.Tier, ItemSelected.itemDetail.Rarity);
                if (valueUpgrade >= 0 && nextLevel < ItemSelected.itemDetail.Star * StarOneStep)
                {
                    keepLevelling = true;
                    nextLevel++;
                }
                else
                {
                    keepLevelling = false;
                    // Stopping at the cap level means the leftover is the pool before the last
                    // subtraction. For example, a pool of 30 at the cap with a need of 80 gives
                    // -50 + 80 = 30 ExpSpill.
                    if (nextLevel == ItemSelected.itemDetail.Star * StarOneStep)
                    {
                        CheckMaxLevel = true;
                        ExpSpill = valueUpgrade + levelConfig.GetExpUpgrade(ItemSelected.itemDetail.Tier, ItemSelected.itemDetail.Rarity);
                    }
                    else
                    {
                        CheckMaxLevel = false;
                        ExpSpill = 0;
                    }
                }
            }
            // ReadyBig marks a level gain and ReadySmall marks exp gained without a new level.
            // Both need enough gold, and otherwise the animator goes to Idle.
            if (ItemSelected.itemDetail.Level < nextLevel)
            {
                SetInfo_UpgradeLevel(ItemSelected, nextLevel);
                if (SGPlayersManager.PlayerMe.Property.Gold >= goldUpgrade)
                {
                    Ani_UpgradeItem.SetTrigger("ReadyBig");
                }
                else
                {
                    Ani_UpgradeItem.SetTrigger("Idle");
                }
            }
            else
            {
                SetInfo_UpgradeLevel(ItemSelected, -1);
                if (SGPlayersManager.PlayerMe.Property.Gold >= goldUpgrade)
                {
                    Ani_UpgradeItem.SetTrigger("ReadySmall");
                }
                else
                {
                    Ani_UpgradeItem.SetTrigger("Idle");
                }
            }
            UpdateTextUpgradeTo(nextLevel);
            Txt_GoldUpgrade.text = goldUpgrade.ToString();
        }
        else
        {
            // With no exp to add there is nothing to upgrade. Level mode disables the button, and
            // the labels return to the current stats.
            if (typeUpgrade == TypeUpgrade.Level)
            {
                Btn_Upgrade.interactable = false;
            }
            SetInfo_UpgradeLevel(ItemSelected, -1);
            UpdateTextUpgradeTo(-1);
            Ani_UpgradeItem.SetTrigger("Idle");
        }
        // The gold total is shown as the cost text only while materials are selected, and "-" is
        // shown otherwise.
        CheckMaxUpgrade(ListItemDropMaterial.Count > 0 ? goldUpgrade.ToString() : "-");
    }

    /// <summary>
    /// Maps the tab that is on to a class string, clears the material selection and reloads
    /// candidates. The first call loads weapons through InitListView whatever the tab, then marks
    /// the list as initialised.
    /// </summary>
    public void FillterItem()
    {
        string itemClass = string.Empty;
        for (int i = 0; i < ListTabTypeItem.Count; i++)
        {
            if (ListTabTypeItem[i].isOn)
            {
                switch (i)
                {
                    case 0:
                        itemClass = "Weapon";
                        break;
                    case 1:
                        itemClass = "Equipment";
                        break;
                    case 2:
                        // Tabs 2 and 3 map to an empty class. LoadItems then keeps only items
                        // whose class string is empty, and ChangeItemUpgrade is skipped for them.
                        itemClass = string.Empty;
                        break;
                    case 3:
                        itemClass = string.Empty;
                        break;
                }
                CheckMaxLevel = false;
                ExpSpill = 0;
                goldUpgrade = 0;
                ListItemDropMaterial.Clear();
                if (!string.IsNullOrEmpty(itemClass))
                {
                    ChangeItemUpgrade();
                }
                if (initiative)
                {
                    LoadItems(itemClass, false);
                }
                else
                {
                    LoadItems("Weapon", true);
                    initiative = true;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds ListItemCur from the inventory for one class, then sizes the list view. Init
    /// creates the view with OnGetItemByIndex as its row provider, otherwise only the row count
    /// changes. It does nothing without a current player.
    /// </summary>
    public void LoadItems(string type, bool Init)
    {
        if (SGPlayersManager.PlayerMe == null)
        {
            return;
        }
        if (ListItemCur == null)
        {
            ListItemCur = new List<ItemUpgradeData>();
        }
        ListItemCur.Clear();
        if (SGPlayersManager.PlayerMe.Inventory.listItems.Count > 0)
        {
            foreach (KeyValuePair<string, ItemDetail> entry in SGPlayersManager.PlayerMe.Inventory.listItems)
            {
                // An entry is kept only if it has a class, is not in the exclusion list, is not
                // the selected item and matches the class exactly.
                if (entry.Value.ClassItem != null && !ListItemEquipedCharacter.Contains(entry.Key) && ItemSelected.instanceId != entry.Key && entry.Value.ClassItem.Equals(type))
                {
                    ItemUpgradeData item = new ItemUpgradeData();
                    item.id = entry.Key;
                    item.itemDetail.IDItem = entry.Value.IDItem;
                    item.itemDetail.ItemName = entry.Value.ItemName;
                    item.itemDetail.IsEquip = entry.Value.IsEquip;
                    item.itemDetail.Type = entry.Value.Type;
                    item.itemDetail.Level = entry.Value.Level;
                    item.itemDetail.Star = entry.Value.Star;
                    item.itemDetail.Exp = entry.Value.Exp;
                    item.itemDetail.Tier = entry.Value.Tier;
                    item.itemDetail.Rarity = entry.Value.Rarity;
                    item.itemDetail.BonusAttr = entry.Value.BonusAttr;
                    item.itemDetail.BonusAttrLevel = entry.Value.BonusAttrLevel;
                    // Icons come from the weapon or equipment config by item type. An id missing
                    // from the config leaves the icon unset instead of failing.
                    if (entry.Value.Type == EquipmentType.Weapon)
                    {
                        ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(entry.Value.IDItem);
                        if (weapon != null)
                        {
                            item.itemDetail.Icon = SGResourceManager.GetWeaponIcon(weapon.icon);
                        }
                    }
                    else
                    {
                        ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(entry.Value.IDItem);
                        if (equipment != null)
                        {
                            item.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(equipment.icon);
                        }
                    }
                    ListItemCur.Add(item);
                }
            }
        }
        OnCompleteLoadEquipmentUpgrade?.Invoke(type, Init);
        int rowCount = ListItemCur.Count / mItemCountPerRow;
        if (ListItemCur.Count % mItemCountPerRow > 0)
        {
            rowCount++;
        }
        // InitListView must run once before SetListItemCount can resize the view, which is why
        // FillterItem passes true only on its first load.
        if (Init)
        {
            mLoopListView.InitListView(rowCount, OnGetItemByIndex, null);
        }
        else
        {
            mLoopListView.SetListItemCount(rowCount, false);
        }
        mLoopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// Fills the stat lines for the level layout. If NextLevel is above the current level, each
    /// line shows the current value and the gain, otherwise only the current value. The default of
    /// -1 always gives the current-only form for non-negative levels.
    /// </summary>
    public void SetInfo_UpgradeLevel(InventoryItemData data, int NextLevel = -1)
    {
        ClearListLineInfo();
        if (data.itemDetail.Level < NextLevel)
        {
            // A weapon shows a single damage line, grown from the config's base damage by tier and
            // level.
            if (data.itemDetail.Type == EquipmentType.Weapon)
            {
                ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(data.itemDetail.IDItem);
                double currentDamage = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(weapon.atkDamage, data.itemDetail.Tier, data.itemDetail.Level);
                double nextDamage = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(weapon.atkDamage, data.itemDetail.Tier, NextLevel);
                double damageGain = nextDamage - currentDamage;
                ListLineInfo[0].SetData(ScriptLocalization.INV_DAMAGE, currentDamage.ToString(), damageGain.ToString(), false, false);
                ListLineInfo[0].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.Damage);
            }
            else
            {
                // Equipment shows HP first, then at most one sub-stat, checked in the order attack
                // speed, movement speed, spell damage. The line < 2 checks cap it at two lines, so
                // gear with attack speed and spell damage shows HP and attack speed.
                ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(ItemSelected.itemDetail.IDItem);
                int line = 0;
                double currentHp = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(equipment.maxHP, data.itemDetail.Tier, data.itemDetail.Level);
                double nextHp = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(equipment.maxHP, data.itemDetail.Tier, NextLevel);
                ListLineInfo[line].SetData(ScriptLocalization.INV_HP, currentHp.ToString(), (nextHp - currentHp).ToString(), false, false);
                ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.HitPoint);
                line++;
                if (equipment.incrAtkSpd != 0f)
                {
                    float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrAtkSpd, data.itemDetail.Tier, data.itemDetail.Level);
                    float next = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrAtkSpd, data.itemDetail.Tier, NextLevel);
                    // Current sub-stat values are rounded to three decimals for display, and the
                    // gain is printed unrounded.
                    ListLineInfo[line].SetData(ScriptLocalization.INV_ATTACK_SPEED, System.Math.Round((double)current, 3).ToString(), (next - current).ToString(), false, false);
                    ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.AttackSpeed);
                    line++;
                }
                if (equipment.bonusMovSpeed != 0f && line < 2)
                {
                    float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.bonusMovSpeed, data.itemDetail.Tier, data.itemDetail.Level);
                    float next = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.bonusMovSpeed, data.itemDetail.Tier, NextLevel);
                    ListLineInfo[line].SetData(ScriptLocalization.INV_MOVEMENT_SPEED, System.Math.Round((double)current, 3).ToString(), (next - current).ToString(), false, false);
                    ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.MovementSpeed);
                    line++;
                }
                if (equipment.incrSpellDmg != 0f && line < 2)
                {
                    float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrSpellDmg, data.itemDetail.Tier, data.itemDetail.Level);
                    float next = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrSpellDmg, data.itemDetail.Tier, NextLevel);
                    ListLineInfo[line].SetData(ScriptLocalization.INV_SPELL_DAMAGE, System.Math.Round((double)current, 3).ToString(), (next - current).ToString(), false, false);
                    ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.SpellDamage);
                    line++;
                }
            }
        }
        else if (data.itemDetail.Type == EquipmentType.Weapon)
        {
            ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(data.itemDetail.IDItem);
            double damage = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(weapon.atkDamage, data.itemDetail.Tier, data.itemDetail.Level);
            ListLineInfo[0].SetData(ScriptLocalization.INV_DAMAGE, damage.ToString(), null, false, false);
            ListLineInfo[0].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.Damage);
        }
        else
        {
            ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(ItemSelected.itemDetail.IDItem);
            int line = 0;
            double hp = SGConfigManager.configItemUpgrade.GetBaseStatsGrowth(equipment.maxHP, data.itemDetail.Tier, data.itemDetail.Level);
            ListLineInfo[line].SetData(ScriptLocalization.INV_HP, hp.ToString(), null, false, false);
            ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.HitPoint);
            line++;
            if (equipment.incrAtkSpd != 0f)
            {
                float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrAtkSpd, data.itemDetail.Tier, data.itemDetail.Level);
                ListLineInfo[line].SetData(ScriptLocalization.INV_ATTACK_SPEED, System.Math.Round((double)current, 3).ToString(), null, false, false);
                ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.AttackSpeed);
                line++;
            }
            if (equipment.bonusMovSpeed != 0f && line < 2)
            {
                float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.bonusMovSpeed, data.itemDetail.Tier, data.itemDetail.Level);
                ListLineInfo[line].SetData(ScriptLocalization.INV_MOVEMENT_SPEED, System.Math.Round((double)current, 3).ToString(), null, false, false);
                ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.MovementSpeed);
                line++;
            }
            if (equipment.incrSpellDmg != 0f && line < 2)
            {
                float current = SGConfigManager.configItemUpgrade.GetSubStatsGrowth(equipment.incrSpellDmg, data.itemDetail.Tier, data.itemDetail.Level);
                ListLineInfo[line].SetData(ScriptLocalization.INV_SPELL_DAMAGE, System.Math.Round((double)current, 3).ToString(), null, false, false);
                ListLineInfo[line].Img_Icon.sprite = SGResourceManager.GetStatIcon(StatAbilityAndEquipment.SpellDamage);
                line++;
            }
        }
    }

    /// <summary>
    /// Row provider for the list view. Row index times 4 plus the slot gives the item index, so row
    /// 2, slot 1 is item 9. Slots past the end of the list are hidden: with 9 items, row 2 shows
    /// only slot 0.
    /// </summary>
    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        LoopListViewItem2 listItem = listView.NewListViewItem("ItemUpgradeRowCustom");
        ItemUpgradeRowCustom row = listItem.GetComponent<ItemUpgradeRowCustom>();
        // Pooled rows are reused, so Init runs only the first time a given row object is handed
        // out.
        if (!listItem.IsInitHandlerCalled)
        {
            listItem.IsInitHandlerCalled = true;
            row.Init();
        }
        for (int i = 0; i < mItemCountPerRow; i++)
        {
            int itemIndex = index * mItemCountPerRow + i;
            if (itemIndex >= ListItemCur.Count)
            {
                row.mItemList[i].gameObject.SetActive(false);
            }
            else
            {
                ItemUpgradeData itemData = ListItemCur[itemIndex];
                if (itemData != null)
                {
                    row.mItemList[i].gameObject.SetActive(true);
                    row.mItemList[i].SetItemData(itemData, itemIndex);
                }
                else
                {
                    row.mItemList[i].gameObject.SetActive(false);
                }
                // The back-reference is set only on slots that hold an in-range item.
                row.mItemList[i].upgradeItemUI = this;
            }
        }
        return listItem;
    }

    /// <summary>
    /// Sets the main button label for the current mode. A nextLevel of -1 uses the localized
    /// default, otherwise the label reads "Upgrade To n", "Enhance To +n" or "Star Up To n". The
    /// final assignment overwrites the texts set inside the switch.
    /// </summary>
    private void UpdateTextUpgradeTo(int nextLevel = -1)
    {
        string label = string.Empty;
        switch (typeUpgrade)
        {
            case TypeUpgrade.Level:
                label = nextLevel != -1 ? string.Format("Upgrade To {0}", nextLevel) : ScriptLocalization.UI_UPGRADE;
                txt_UpgradeBtnLabel.text = ScriptLocalization.UI_UPGRADE;
                break;
            case TypeUpgrade.Enhance:
                label = nextLevel != -1 ? string.Format("Enhance To +{0}", nextLevel) : ScriptLocalization.INV_ENHANCE;
                txt_UpgradeBtnLabel.text = ScriptLocalization.INV_ENHANCE;
                break;
            case TypeUpgrade.Star:
                label = nextLevel != -1 ? string.Format("Star Up To {0}", nextLevel) : ScriptLocalization.UI_UPGRADE;
                txt_UpgradeBtnLabel.text = ScriptLocalization.UI_UPGRADE;
                break;
        }
        txt_UpgradeBtnLabel.text = label;
    }

    /// <summary>
    /// The enhance shown to the player is BonusAttrLevel minus one. It is at max once that reaches
    /// the rarity's limit from limit record 0, so BonusAttrLevel 6 against a limit of 5 is max.
    /// </summary>
    private bool IsMaxEnhance()
    {
        return ItemSelected.itemDetail.BonusAttrLevel - 1 >= SGConfigManager.configUpgradeLimit.GetConfigByLevel(0).GetLevelEnhanceLimit(ItemSelected.itemDetail.Rarity);
    }

    public void OnToggleTabItem()
    {
    }

    /// <summary>
    /// Central refresh of cost labels, button state and animator for the current mode. It returns
    /// whether the item is at that mode's cap, in which case the button is hidden.
    /// btnUpgradeContent is used only in level mode, as both cost texts. The material row is shown
    /// only for an enhance that is still possible.
    /// </summary>
    private bool CheckMaxUpgrade(string btnUpgradeContent = "-")
    {
        bool isMax = false;
        bool showMaterial = false;
        ConfigUpgradeLimitRecord limit = SGConfigManager.configUpgradeLimit.GetConfigByLevel(0);
        string materialText = "-";
        string goldText = "-";
        bool canUpgrade = false;
        Sprite currencyIcon = SGResourceManager.GetCommonIcon("sp_gold");
        PlayerMeModel player = SGPlayersManager.PlayerMe;
        switch (typeUpgrade)
        {
            case TypeUpgrade.Enhance:
                if (IsMaxEnhance())
                {
                    isMax = true;
                }
                else
                {
                    // Uses the same rarity-offset row as ChangedMaterials and GetCostGoldEnhance,
                    // so the labels and the analytics report the same costs. Unlike the preview in
                    // ChangedMaterials, owning exactly the cost is enough here.
                    ConfigEquipmentEnhanceRecord enhanceConfig = SGConfigManager.configEquipmentEnhance.GetConfigByLevel(ItemSelected.itemDetail.BonusAttrLevel + Mathf.Clamp(ItemSelected.itemDetail.Rarity - 1, 0, 15));
                    int materialCost = enhanceConfig.GetMaterialUpgrade(ItemSelected.itemDetail.Tier);
                    int goldCost = enhanceConfig.GetGoldUpgrade(ItemSelected.itemDetail.Tier);
                    canUpgrade = player.Property.Gold >= goldCost && player.Property.Material1 >= materialCost;
                    materialText = materialCost.ToString();
                    goldText = goldCost.ToString();
                    showMaterial = true;
                }
                break;
            case TypeUpgrade.Level:
                // Level mode is capped by the global levelItem limit rather than the star cap.
                // Upgrading needs at least one material and enough gold for goldUpgrade.
                if (ItemSelected.itemDetail.Level >= limit.levelItem)
                {
                    isMax = true;
                }
                else
                {
                    goldText = btnUpgradeContent;
                    materialText = btnUpgradeContent;
                    canUpgrade = player.Property.Gold >= goldUpgrade && ListItemDropMaterial.Count > 0;
                }
                break;
            case TypeUpgrade.Star:
                if (ItemSelected.itemDetail.Star == limit.levelStarItem)
                {
                    isMax = true;
                }
                else
                {
                    // Star-up is paid in Material1, so the currency icon changes and the material
                    // cost appears in the gold text. A cost of -1 shows "-".
                    currencyIcon = SGResourceManager.GetCommonIcon("sp_material1");
                    ConfigEquipmentStarAndTierRecord starConfig = SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(ItemSelected.itemDetail.Star);
                    int materialCost = starConfig.GetMaterialUpgradeStar(ItemSelected.itemDetail.Tier);
                    goldText = materialCost != -1 ? materialCost.ToString() : "-";
                    if (!isMax)
                    {
                        // Star-up also needs the item to sit exactly at its level cap of Star * 6.
                        canUpgrade = player.Property.Material1 >= materialCost && ItemSelected.itemDetail.Level == ItemSelected.itemDetail.Star * StarOneStep;
                    }
                }
                break;
        }
        Txt_GoldUpgrade.text = goldText;
        txt_Material1.text = materialText;
        Btn_Upgrade.interactable = canUpgrade;
        // ReadyBig is set here only for enhance and star. Level mode's ready triggers come from
        // ChangeItemUpgrade, and any mode that cannot upgrade goes to Idle.
        if (canUpgrade)
        {
            if (typeUpgrade == TypeUpgrade.Enhance || typeUpgrade == TypeUpgrade.Star)
            {
                Ani_UpgradeItem.SetTrigger("ReadyBig");
            }
        }
        if (!canUpgrade)
        {
            Ani_UpgradeItem.SetTrigger("Idle");
        }
        Btn_Upgrade.gameObject.SetActive(!isMax);
        Go_Material1.SetActive(showMaterial);
        img_UpgradeCurrency.sprite = currencyIcon;
        return isMax;
    }

    /// <summary>
    /// Material cost of the next upgrade in the current mode, from the same config rows as
    /// CheckMaxUpgrade. Level mode returns 0 because its material is items, not Material1.
    /// </summary>
    private int GetMaterialNeeded()
    {
        int materialNeeded = 0;
        switch (typeUpgrade)
        {
            case TypeUpgrade.Enhance:
                ConfigEquipmentEnhanceRecord enhanceConfig = SGConfigManager.configEquipmentEnhance.GetConfigByLevel(ItemSelected.itemDetail.BonusAttrLevel + Mathf.Clamp(ItemSelected.itemDetail.Rarity - 1, 0, 15));
                materialNeeded = enhanceConfig.GetMaterialUpgrade(ItemSelected.itemDetail.Tier);
                break;
            case TypeUpgrade.Star:
                ConfigEquipmentStarAndTierRecord starConfig = SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(ItemSelected.itemDetail.Star);
                materialNeeded = starConfig.GetMaterialUpgradeStar(ItemSelected.itemDetail.Tier);
                break;
        }
        return materialNeeded;
    }

    /// <summary>
    /// Gold cost of the next enhance. A missing config row is logged and counts as a cost of 0.
    /// </summary>
    private int GetCostGoldEnhance()
    {
        ConfigEquipmentEnhanceRecord enhanceConfig = SGConfigManager.configEquipmentEnhance.GetConfigByLevel(ItemSelected.itemDetail.BonusAttrLevel + Mathf.Clamp(ItemSelected.itemDetail.Rarity - 1, 0, 15));
        if (enhanceConfig == null)
        {
            Debug.LogError("ConfigEquipmentEnhance Null???");
            return 0;
        }
        return enhanceConfig.GetGoldUpgrade(ItemSelected.itemDetail.Tier);
    }

    /// <summary>
    /// Stops any fill animation still running so only one drives the bar, then animates it from its
    /// current fill to the target over 0.5 seconds.
    /// </summary>
    private void ShowExp(float to)
    {
        if (ShowExpCoroutine != null)
        {
            StopCoroutine(ShowExpCoroutine);
        }
        ShowExpCoroutine = StartCoroutine(RALNEREX.Extensions.Utils.PlayImageFillAmount(Img_ExpNextUpgrade, Img_ExpNextUpgrade.fillAmount, to, 0.5f));
    }
}
