/*
 * Shows the selected character's equipped abilities and items from SGPlayersManager.PlayerMe in
 * slot widgets, and sends slot changes to the server through SGUNet. On enable, the screen picks
 * the character whose id GetCharacterIdEquipped returns, unless one is already set, then refreshes
 * the labels and fills both slot lists. Switching tabs or disabling the screen calls SaveChanges,
 * which hands ability saving to AbilityListSelect. CheckUpdateEquipItem and
 * CheckUpdateEquipCharacter build the full equipped list, send it only when it differs from the
 * player's, and rebuild PlayerMe's lists locally when the request succeeds. Menu fighters come
 * from ControllCharacterMenu, and its first fighter wears the loaded items.
 */
using System;
using System.Collections.Generic;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory screen of the menu: the selected character, its equipped items and abilities, and
/// the tabs (0 characters, 1 equipment, 2 abilities). Changes made in the tabs are saved to the
/// server from here.
/// </summary>
public class InventoryUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first InventoryUI that wakes, and later instances leave it alone. OnDestroy
    /// clears it only when the destroyed object is the one held.
    /// </summary>
    public static InventoryUI Instance;

    /// <summary>
    /// Static, so any listener hears every successful level-up. It fires after the labels have been
    /// rebuilt.
    /// </summary>
    public static event Action OnUpgradeCharacterSuccess;

    /// <summary>
    /// Both callbacks run at the end of their load method even when nothing was loaded because
    /// CharacterData or the slot list was null.
    /// </summary>
    public Action OnCompleteLoadAbilityItemEquipped;
    public Action OnCompleteLoadEquipmentItemEquipped;

    /// <summary>
    /// Indexed by the tab number passed to ChangeUI: 0 characters, 1 equipment, 2 abilities. Null
    /// entries are skipped.
    /// </summary>
    [Header("Tabs")]
    public GameObject[] ListUI;
    public Button Btn_OpenUpgrade;

    [Header("Character")]
    public Text lbCharacterName;
    public Text lbCharacterLevel;

    [Header("Slots")]
    public List<InventorySlotEquipItem> ListItemSlotEquip;
    public List<AbilitySlotEquip> ListAbilitySLotEquip;

    /// <summary>
    /// Character prefabs loaded so far, by character id.
    /// </summary>
    public Dictionary<int, GameObject> charactersLoaded = new Dictionary<int, GameObject>();

    /// <summary>
    /// The character whose gear and abilities the screen shows.
    /// </summary>
    [HideInInspector]
    public PlayerCharacter CharacterData;

    /// <summary>
    /// The menu fighters in slot order; the front one is the first equipped character.
    /// </summary>
    public List<BaseCharacter> ListSLotFighter
    {
        get { return ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter; }
    }

    /// <summary>
    /// Starts at 0, so a first ChangeUI(0) saves nothing.
    /// </summary>
    private int indexUI;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void OnEnable()
    {
        // With no signed-in player the slots keep whatever they already held and no callbacks
        // fire.
        if (SGPlayersManager.PlayerMe == null)
            return;
        // A character chosen earlier is kept across re-enables. When no inventory character has
        // the equipped id, Find gives null, and the refresh and loads then do nothing except fire
        // their callbacks.
        if (CharacterData == null)
        {
            CharacterData = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == SGPlayersManager.PlayerMe.GetCharacterIdEquipped());
        }
        RefreshCharacterUI();
        // The slots show what the character has on, so that leaving the screen saves only a change.
        LoadAbilityEquipPlayer();
        LoadItemEquippedToSlot();
    }

    void OnDisable()
    {
        // Leaving the screen saves the abilities; the equipment tab saves its items itself when it
        // is closed (EquipmentUI.OnDisable).
        SaveChanges();
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void ChangeUI(int index)
    {
        // Leaving a tab saves the abilities changed in it.
        if (index != indexUI)
            SaveChanges();
        // Stored even when ListUI is null, so the next ChangeUI compares against this tab.
        indexUI = index;
        if (ListUI == null)
            return;
        // For example, ChangeUI(2) with three tabs activates entry 2 and hides entries 0 and 1. An
        // index outside the array hides every tab.
        for (int i = 0; i < ListUI.Length; i++)
        {
            if (ListUI[i] != null)
                ListUI[i].SetActive(i == index);
        }
    }

    public void ShowEquipmentUI()
    {
        // Without a main menu only the tab changes.
        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        }
        ChangeUI(1);
    }

    void SaveChanges()
    {
        // The tutorial shows scripted slots that are not the player's.
        if (CharacterData == null || (TutorialController.instance != null && TutorialController.instance.isTutorial))
            return;
        // Only abilities are saved here. AbilityListSelect decides whether anything changed.
        if (AbilityListSelect.Instance != null)
        {
            AbilityListSelect.Instance.CheckUpdateEquipAbility();
        }
    }

    public void RefreshCharacterUI()
    {
        if (CharacterData == null)
            return;
        // When no config record exists for the id, the name label keeps its old text, but the
        // level label is still rebuilt.
        ConfigCharacterRecord config = SGConfigManager.configCharacter.GetCharacterByID(CharacterData.id);
        if (lbCharacterName != null && config != null)
            lbCharacterName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(config.displayName);
        if (lbCharacterLevel != null)
            lbCharacterLevel.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + CharacterData.level;
    }

    /// <summary>
    /// Fills the ability slots with the selected character's equipped abilities, in order; slots
    /// past them are emptied.
    /// </summary>
    public void LoadAbilityEquipPlayer()
    {
        if (CharacterData != null && ListAbilitySLotEquip != null)
        {
            // The character's abilities in stored order. Slot i shows the i-th one.
            List<GeneralItemEquipped> equipped = SGPlayersManager.PlayerMe.AbilityEquipped.FindAll(r => r.idChar == CharacterData.id);
            for (int i = 0; i < ListAbilitySLotEquip.Count; i++)
            {
                // A slot past the equipped count, or an id that GetAbilityByID does not resolve,
                // is unequipped. Later abilities do not move up, so slot i always matches
                // equipped[i]. For example, 2 equipped abilities and 4 slots fill slots 0 and 1
                // and empty slots 2 and 3.
                BaseSkill ability = i < equipped.Count ? SGResourceManager.GetAbilityByID(equipped[i].id) : null;
                if (ability != null)
                {
                    // The level in the inventory's ability list wins. The equipped entry's own
                    // level is used only when the inventory lacks that ability id.
                    int level = SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(ability.id) ? SGPlayersManager.PlayerMe.Inventory.listAbility[ability.id].Level : equipped[i].level;
                    ListAbilitySLotEquip[i].SetData(new AbilityItemData { ID = ability.id, ItemSkill = ability, Level = level });
                }
                else
                {
                    ListAbilitySLotEquip[i].UnEquip();
                }
            }
        }

        if (OnCompleteLoadAbilityItemEquipped != null)
            OnCompleteLoadAbilityItemEquipped();
    }

    /// <summary>
    /// Fills the item slots (0 the weapon, then the equipment types in order) with the selected
    /// character's equipped items, and puts them on the front fighter.
    /// </summary>
    public void LoadItemEquippedToSlot()
    {
        if (CharacterData != null && ListItemSlotEquip != null)
        {
            // Every slot is cleared first, so a slot with no equipped item of its type ends up
            // empty.
            for (int i = 0; i < ListItemSlotEquip.Count; i++)
            {
                ListItemSlotEquip[i].ClearData();
            }
            List<GeneralItemEquipped> items = SGPlayersManager.PlayerMe.ItemsEquipped.FindAll(r => r.idChar == CharacterData.id);
            for (int i = 0; i < items.Count; i++)
            {
                InventoryItemData data = new InventoryItemData();
                data.instanceId = items[i].instanceId;
                data.itemDetail.IDItem = items[i].id;
                data.itemDetail.IsEquip = true;
                int slot;
                // Only the classes "Weapon" and "Equipment" reach a slot. Any other class is
                // skipped.
                if (items[i].itemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(items[i].id);
                    data.itemDetail.Type = EquipmentType.Weapon;
                    if (weapon != null)
                    {
                        data.itemDetail.ItemName = weapon.displayName;
                        data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(weapon.icon);
                    }
                    // A weapon always goes to slot 0, even without a config record, in which case
                    // its name and icon stay at their defaults.
                    slot = 0;
                }
                else if (items[i].itemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(items[i].id);
                    // Equipment without a config record is dropped, because its slot comes from
                    // the record's type.
                    if (equipment == null)
                        continue;
                    data.itemDetail.ItemName = equipment.displayName;
                    data.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(equipment.icon);
                    data.itemDetail.Type = (EquipmentType)equipment.type;
                    // Slot 0 is kept for the weapon, so equipment type 0 goes to slot 1 and type 2
                    // to slot 3.
                    slot = equipment.type + 1;
                }
                else
                {
                    continue;
                }

                ItemDetail owned;
                // Upgrade stats come from the owned item with the same instance id. When the
                // player does not own it, they stay at their defaults.
                if (SGPlayersManager.PlayerMe.Inventory.listItems.TryGetValue(items[i].instanceId, out owned))
                {
                    data.itemDetail.Level = owned.Level;
                    data.itemDetail.Star = owned.Star;
                    data.itemDetail.Exp = owned.Exp;
                    data.itemDetail.Tier = owned.Tier;
                    data.itemDetail.BonusAttrLevel = owned.BonusAttrLevel;
                    data.itemDetail.BonusAttr = owned.BonusAttr;
                    data.itemDetail.Rarity = owned.Rarity;
                }
                // A slot index past the list is ignored. Two items for the same slot leave the
                // later one shown.
                if (slot < ListItemSlotEquip.Count)
                    ListItemSlotEquip[slot].SetDataSlot(data);
            }

            if (ManualSingletonMono<ControllCharacterMenu>.IsInstanceValid())
            {
                // Items are applied to the front fighter, ListSLotFighter[0].
                ManualSingletonMono<ControllCharacterMenu>.Instance.ChangeItemEquipped(ListSLotFighter[0]);
            }
        }

        if (OnCompleteLoadEquipmentItemEquipped != null)
            OnCompleteLoadEquipmentItemEquipped();
    }

    /// <summary>
    /// Saves the item slots of the selected character, with the other characters' items kept, when
    /// they differ from the equipped list the player has.
    /// </summary>
    public void CheckUpdateEquipItem()
    {
        // Nothing is saved without a character, slots or a network instance.
        if (CharacterData == null || ListItemSlotEquip == null || ManualSingletonMono<SGUNet>.Instance == null)
            return;
        int charId = CharacterData.id;
        List<PFGearEquipped> listItemEquip = new List<PFGearEquipped>();
        // Other characters' entries are kept, entries with idChar 0 are dropped, and this
        // character's old entries are replaced by the slot contents below.
        foreach (GeneralItemEquipped item in SGPlayersManager.PlayerMe.ItemsEquipped)
        {
            if (item.idChar != charId && item.idChar != 0)
                listItemEquip.Add(new PFGearEquipped { instanceId = item.instanceId, idChar = item.idChar });
        }
        foreach (InventorySlotEquipItem slot in ListItemSlotEquip)
        {
            if (slot.ItemSelected != null && !string.IsNullOrEmpty(slot.ItemSelected.instanceId))
                listItemEquip.Add(new PFGearEquipped { instanceId = slot.ItemSelected.instanceId, idChar = charId });
        }

        // An update is sent when the counts differ or when any built pair of instanceId and idChar
        // is missing from the player's list. For example, same count but one slot swapped to
        // another instance: that pair is not found, so the list is sent.
        bool needUpdate = listItemEquip.Count != SGPlayersManager.PlayerMe.ItemsEquipped.Count
            || listItemEquip.Exists(g => SGPlayersManager.PlayerMe.ItemsEquipped.Find(r => r.instanceId == g.instanceId && r.idChar == g.idChar) == null);
        if (!needUpdate)
            return;

        // The callback ignores every state but Completed, so a timeout or failed request leaves
        // local data untouched.
        ManualSingletonMono<SGUNet>.Instance.Request<EquipItemResponse>(new EquipItemRequest(listItemEquip), (res, state, unit) =>
        {
            if (state != SGURequestUnit.State.Completed)
                return;
            if (res.ErrorCode != ErrorCode.OK)
            {
                Debug.LogError("EquipItem Error: " + (int)res.ErrorCode);
                ServerErrorHandler.HandleError(res.ErrorCode);
                return;
            }

            // Local state is rebuilt from the sent list. All IsEquip flags are cleared and the
            // list is emptied, then each sent entry is re-added. Entries whose instance is not in
            // the inventory are sent but not re-added.
            foreach (ItemDetail owned in SGPlayersManager.PlayerMe.Inventory.listItems.Values)
            {
                owned.IsEquip = false;
            }
            SGPlayersManager.PlayerMe.ItemsEquipped.Clear();
            foreach (PFGearEquipped gear in listItemEquip)
            {
                ItemDetail item;
                if (!SGPlayersManager.PlayerMe.Inventory.listItems.TryGetValue(gear.instanceId, out item))
                    continue;
                // item_bonus is added only when BonusAttr is non-empty. The other three keys are
                // always present.
                Dictionary<string, string> cdata = new Dictionary<string, string>();
                cdata.Add("item_level", item.Level.ToString());
                cdata.Add("item_star", item.Star.ToString());
                cdata.Add("bonusAttrLevel", item.BonusAttrLevel.ToString());
                if (!string.IsNullOrEmpty(item.BonusAttr)) cdata.Add("item_bonus", item.BonusAttr);
                SGPlayersManager.PlayerMe.ItemsEquipped.Add(new GeneralItemEquipped
                {
                    id = item.IDItem,
                    instanceId = gear.instanceId,
                    idChar = gear.idChar,
                    itemClass = item.ClassItem,
                    level = item.Level,
                    customData = cdata
                });
                item.IsEquip = true;
            }
        }, 10f);
    }

    /// <summary>
    /// Saves the order of the menu fighters (front first) as the equipped characters when it
    /// differs from the player's.
    /// </summary>
    public void CheckUpdateEquipCharacter()
    {
        // ListSLotFighter needs a valid ControllCharacterMenu, so both checks come before the
        // loop.
        if (ManualSingletonMono<SGUNet>.Instance == null || !ManualSingletonMono<ControllCharacterMenu>.IsInstanceValid())
            return;
        // The ids keep the fighters' slot order, front first.
        List<int> ids = new List<int>();
        foreach (BaseCharacter fighter in ListSLotFighter)
        {
            // A character stands in one slot at most; an empty slot may still carry the default model's id.
            if (fighter != null && fighter.characterId != 0 && !ids.Contains(fighter.characterId))
                ids.Add(fighter.characterId);
        }
        // Nothing is sent when no fighter carries an id.
        if (ids.Count == 0)
            return;

        List<GeneralItemEquipped> current = SGPlayersManager.PlayerMe.CharacterEquipped;
        // Compared position by position, so order counts: ids [5, 3] against current [3, 5] sends
        // an update.
        bool needUpdate = ids.Count != current.Count;
        for (int i = 0; !needUpdate && i < ids.Count; i++)
        {
            needUpdate = current[i].id != ids[i];
        }
        if (!needUpdate)
            return;

        ManualSingletonMono<SGUNet>.Instance.Request<EquipCharacterResponse>(new EquipCharacterRequest(ids), (res, state, unit) =>
        {
            if (state != SGURequestUnit.State.Completed)
                return;
            if (res.ErrorCode != ErrorCode.OK)
            {
                Debug.LogError("EquipCharacter Error: " + (int)res.ErrorCode);
                ServerErrorHandler.HandleError(res.ErrorCode);
                return;
            }

            // isEquipped is rewritten for every inventory character, not only the ones in ids.
            SGPlayersManager.PlayerMe.CharacterEquipped.Clear();
            foreach (PlayerCharacter character in SGPlayersManager.PlayerMe.Inventory.listCharacters)
            {
                character.isEquipped = ids.Contains(character.id);
            }
            foreach (int id in ids)
            {
                PlayerCharacter character = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == id);
                // Level 1 is stored when the id is not found in the inventory.
                SGPlayersManager.PlayerMe.CharacterEquipped.Add(new GeneralItemEquipped
                {
                    id = id,
                    idChar = id,
                    itemClass = "Character",
                    level = character != null ? character.level : 1
                });
            }
        }, 10f);
    }

    /// <summary>
    /// Levels up the selected character on the server; on success the screen and the fighter's
    /// upgrade animation follow.
    /// </summary>
    public void OnClickUpgradeCharacter()
    {
        // The tap sound plays even when no request is made.
        SfxController.Sound.MenuBtnTap();
        if (CharacterData == null || ManualSingletonMono<SGUNet>.Instance == null)
            return;
        ManualSingletonMono<SGUNet>.Instance.Request<UpgradeLvCharacterResponse>(new UpgradeLvCharacterRequest(CharacterData.id), (res, state, unit) =>
        {
            if (state != SGURequestUnit.State.Completed)
                return;
            if (res.ErrorCode != ErrorCode.OK)
            {
                ServerErrorHandler.HandleError(res.ErrorCode);
                return;
            }
            // The labels are rebuilt from CharacterData before the event's listeners run.
            RefreshCharacterUI();
            if (OnUpgradeCharacterSuccess != null)
                OnUpgradeCharacterSuccess();
        }, 10f);
    }
}
