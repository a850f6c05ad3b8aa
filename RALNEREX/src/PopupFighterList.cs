/*
 * Lists the player's characters in a picker and swaps the chosen one onto a fighter in the
 * character menu. OnEnable builds the list from the inventory the first time and later refreshes
 * it in place, tracking the equipped character in CharacterSelected. Both ChangeCharacter
 * overloads look up the character by id, cache its model prefab in
 * InventoryUI.Instance.charactersLoaded, swap the model, and set level and class. They then call
 * LoadItemEquippedToSlot, which strips all gear, re-equips the character's saved weapon and
 * equipment, and recomputes stats and animations.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class PopupFighterList : UIDialog
{
    public static PopupFighterList Instance;
    public GameObject Go_Content;
    public GameObject CharacterPrefab;
    public List<CharacterItemPrefab> ListCharacter;
    public CharacterItemPrefab CharacterSelected;
    public int indexSlot;

    public void Awake()
    {
        // The first instance wins; later ones do not replace it.
        if(Instance == null)
        {
            Instance = this;
        }

        // A fresh list on each Awake, which sends the first OnEnable down the full rebuild path.
        ListCharacter = new List<CharacterItemPrefab>();
        CharacterPrefab.SetActive(false);
    }

    public void OnEnable()
    {
        if (ListCharacter.Count == 0)
        {
            LoadHerosList(true);
        }
        else
        {
            LoadHerosList();
        }
    }

    private void OnDisable()
    {
        // Reset on disable, so the next opening starts from slot 1 unless a caller sets another
        // value.
        indexSlot = 1;
    }

    private void OnDestroy()
    {
       
    }

    #region PUBLIC_FUNCTIONS

    /// <summary>
    /// Builds or refreshes the list of the player's characters
    /// </summary>
    /// <param name="isInit"></param>
    public void LoadHerosList(bool isInit = false)
    {
        if (isInit)
        {
            // Destroy takes effect at the end of the frame, so the old cells leave the hierarchy
            // only after this method; the new cells are appended meanwhile.
            foreach (Transform child in Go_Content.transform)
                Destroy(child.gameObject);

            ListCharacter.Clear();

            foreach (var character in SGPlayersManager.PlayerMe.Inventory.listCharacters)
            {
                GameObject cell = SGGameObjectUtils.LoadGameObject(Go_Content.transform, CharacterPrefab);

                CharacterItemPrefab ctr = cell.GetComponent<CharacterItemPrefab>();

                ctr.SetData(character);

                ListCharacter.Add(ctr);

                // A character counts as selected when its id is in CharacterEquipped; when several
                // are equipped, the last one in inventory order ends up in CharacterSelected.
                if (SGPlayersManager.PlayerMe.CharacterEquipped.Find(r => r.id == character.id) != null)
                {
                    ctr.RefreshUI();
                    CharacterSelected = ctr;
                }
                cell.SetActive(true);
            }
        }
        else
        {
            foreach (var character in SGPlayersManager.PlayerMe.Inventory.listCharacters)
            {
                // Cells are matched by character id, and null entries are skipped. Existing cells
                // only get fresh data; CharacterSelected changes only for cells created in this
                // branch.
                CharacterItemPrefab ctr = ListCharacter.Find(r => r != null && r.CharacterData.id == character.id);
                if (ctr != null)
                {
                    ctr.SetData(character);
                }
                else
                {
                    GameObject cell = SGGameObjectUtils.LoadGameObject(Go_Content.transform, CharacterPrefab);

                    CharacterItemPrefab member = cell.GetComponent<CharacterItemPrefab>();

                    member.SetData(character);

                    ListCharacter.Add(member);

                    if (SGPlayersManager.PlayerMe.CharacterEquipped.Find(r => r.id == character.id) != null)
                    {
                        member.RefreshUI();
                        CharacterSelected = member;
                    }
                    cell.SetActive(true);
                }
            }
        }        
    }

    public void ChangeCharacter(int currCharIdx, int _indexSlot)
    {
        // The character is found by id, not by list position.
        PlayerCharacter character = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == currCharIdx);
        InventoryUI.Instance.CharacterData = character;
        // Prefabs are loaded once per id and cached; a failed load logs an error and returns
        // before anything changes and before the dialog closes.
        if(!InventoryUI.Instance.charactersLoaded.ContainsKey(character.id))
        {
            GameObject characterObjLoaded = SGResourceManager.LoadCharacterPrefabByID(character.id);
            if(characterObjLoaded!=null)
            {
                InventoryUI.Instance.charactersLoaded.Add(character.id, characterObjLoaded);
            }
            else
            {
                Debug.LogErrorFormat("CharacterID {0} Not Found", character.id);
                return;
            }
        }

        // Targets the fighter at _indexSlot in the character menu.
        ControllCharacterMenu.Instance.ListFighter[_indexSlot].ChangeCharacterModel(
        InventoryUI.Instance.charactersLoaded[character.id].GetComponent<CharacterTransform>());

        ControllCharacterMenu.Instance.ListFighter[_indexSlot].level = character.level;
        ControllCharacterMenu.Instance.ListFighter[_indexSlot].InitClass(character.id);

        // Gear is applied after the model swap and InitClass, because LoadItemEquippedToSlot
        // strips and re-adds everything on the character it is given.
        LoadItemEquippedToSlot(ControllCharacterMenu.Instance.ListFighter[_indexSlot]);
        /// check update character equipped on DB
        InventoryUI.Instance.CheckUpdateEquipCharacter();
        ControllCharacterMenu.Instance.ChangeCharacterStatus_Plus();

        CloseDialog();
    }

    /// <summary>
    /// Same steps as the slot overload, applied to the given character instead of a slot index.
    /// </summary>
    public void ChangeCharacter(int currCharIdx, BaseCharacter _character, bool isUpdate = true)
    {
        PlayerCharacter character = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == currCharIdx);
        InventoryUI.Instance.CharacterData = character;
        if (!InventoryUI.Instance.charactersLoaded.ContainsKey(character.id))
        {
            GameObject characterObjLoaded = SGResourceManager.LoadCharacterPrefabByID(character.id);
            if (characterObjLoaded != null)
            {
                InventoryUI.Instance.charactersLoaded.Add(character.id, characterObjLoaded);
            }
            else
            {
                Debug.LogErrorFormat("CharacterID {0} Not Found", character.id);
                return;
            }
        }

        _character.ChangeCharacterModel(
        InventoryUI.Instance.charactersLoaded[character.id].GetComponent<CharacterTransform>());

        _character.level = character.level;
        _character.InitClass(character.id);
        LoadItemEquippedToSlot(_character);
        /// check update character equipped on DB
        if (isUpdate)
        {
            InventoryUI.Instance.CheckUpdateEquipCharacter();
            CloseDialog();
        }
        
        ControllCharacterMenu.Instance.ChangeCharacterStatus_Plus();
    }

    public void LoadItemEquippedToSlot(BaseCharacter _character)
    {
        // Only items whose idChar matches this character's characterId are applied.
        List<GeneralItemEquipped> itemFound = SGPlayersManager.PlayerMe.ItemsEquipped.FindAll(r => r.idChar == _character.characterId);
        // All five equipment slots and the weapon are cleared first, so a character with no saved
        // items ends up bare.
        _character.RemoveEquipment(EquipmentType.Helmet);
        _character.RemoveEquipment(EquipmentType.Armor);
        _character.RemoveEquipment(EquipmentType.Boots);
        _character.RemoveEquipment(EquipmentType.Gloves);
        _character.RemoveEquipment(EquipmentType.Accessory);
        _character.RemoveWeapon();
        if (itemFound.Count > 0)
        {
            for (int i = 0; i < itemFound.Count; i++)
            {
                GeneralItemEquipped gItemEquip = itemFound[i];
                // itemClass picks the path; items of any other class are skipped.
                if (gItemEquip.itemClass.Equals("Weapon"))
                {
                    InventoryItemData item = new InventoryItemData();                    
                    item.itemDetail.IDItem = gItemEquip.id;
                    item.itemDetail.IsEquip = true;
                    // Weapons get a fixed type here; equipment takes its type from config below.
                    item.itemDetail.Type = EquipmentType.Weapon;
                    item.instanceId = gItemEquip.instanceId;

                    var weaponCfg = SGConfigManager.configWeapon.GetWeaponByID(gItemEquip.id);
                    // Without a config the name and icon stay unset, but the item is still
                    // applied.
                    if (weaponCfg != null)
                    {
                        item.itemDetail.ItemName = weaponCfg.displayName;

                        item.itemDetail.Icon = SGResourceManager.GetWeaponIcon(weaponCfg.icon);
                    }

                    // Level, star, tier and bonus data come from the inventory entry with the same
                    // instance id; without an entry they keep their defaults.
                    if (SGPlayersManager.PlayerMe.Inventory.listItems.ContainsKey(gItemEquip.instanceId))
                    {
                        item.itemDetail.Level = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Level;
                        item.itemDetail.Star = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Star;
                        item.itemDetail.Exp = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Exp;
                        item.itemDetail.Tier = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Tier;
                        item.itemDetail.BonusAttrLevel = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].BonusAttrLevel;
                        item.itemDetail.BonusAttr = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].BonusAttr;
                        item.itemDetail.Rarity = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Rarity;

                    }

                    // BonusAttr holds a JSON object of names to integers, so {"x":5} becomes a
                    // dictionary mapping x to 5. When it is empty, the dictionary stays empty and
                    // bonus stays null.
                    Dictionary<string, int> bonusAttrs = new Dictionary<string, int>();
                    BonusAttribute bonus = null;
                    if (!string.IsNullOrEmpty(item.itemDetail.BonusAttr))
                    {
                        bonusAttrs = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.itemDetail.BonusAttr);
                        bonus = ADSharedUtils.GetBonusAttributes(gItemEquip.id, bonusAttrs, item.itemDetail.BonusAttrLevel);
                    }

                    // The rarity passed here is derived from the bonus dictionary, not taken from
                    // itemDetail.Rarity.
                    ControllCharacterMenu.Instance.OnChangeWeapon(_character, item.itemDetail.IDItem,
                        item.itemDetail.Level, item.itemDetail.Star, ADSharedUtils.GetRarityInBonusAttribute(bonusAttrs), bonus, false);
                }
                else if (gItemEquip.itemClass.Equals("Equipment"))
                {
                    InventoryItemData item = new InventoryItemData();
                    item.itemDetail.IDItem = gItemEquip.id;
                    item.itemDetail.IsEquip = true;
                    item.instanceId = gItemEquip.instanceId;

                    var cfg = SGConfigManager.configEquipment.GetEquipmentByID(gItemEquip.id);
                    if (cfg != null)
                    {
                        item.itemDetail.ItemName = cfg.displayName;
                        item.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(cfg.icon);
                        // The equipment slot type comes only from config; without a config it
                        // keeps its default.
                        item.itemDetail.Type = (EquipmentType)cfg.type;
                    }

                    if (SGPlayersManager.PlayerMe.Inventory.listItems.ContainsKey(gItemEquip.instanceId))
                    {
                        item.itemDetail.Level = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Level;
                        item.itemDetail.Star = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Star;
                        item.itemDetail.Exp = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Exp;
                        item.itemDetail.Tier = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Tier;
                        item.itemDetail.BonusAttrLevel = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].BonusAttrLevel;
                        item.itemDetail.BonusAttr = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].BonusAttr;
                        item.itemDetail.Rarity = SGPlayersManager.PlayerMe.Inventory.listItems[gItemEquip.instanceId].Rarity;
                    }

                    Dictionary<string, int> bonusAttrs = new Dictionary<string, int>();
                    BonusAttribute bonus = null;
                    if (!string.IsNullOrEmpty(item.itemDetail.BonusAttr))
                    {
                        bonusAttrs = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.itemDetail.BonusAttr);
                        bonus = ADSharedUtils.GetBonusAttributes(gItemEquip.id, bonusAttrs, item.itemDetail.BonusAttrLevel);
                    }

                    ControllCharacterMenu.Instance.OnChangeEquipment(_character, item.itemDetail.IDItem,
                        item.itemDetail.Level, item.itemDetail.Star, ADSharedUtils.GetRarityInBonusAttribute(bonusAttrs), bonus, false);


                }
            }
        }

        // Stats are computed once after all gear is applied, and then animations are set for the
        // equipped weapon.
        _character.InitCharacterStats();

        _character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
    }
    #endregion
}
