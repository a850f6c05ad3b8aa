/*
 * Swaps the data that menu screens show for tutorial copies while a tutorial is running. Start
 * registers the singleton. If the tutorial is skipped, it fetches real player data. Otherwise it
 * hooks handlers to events raised by inventory, equipment, ability, upgrade, character menu,
 * profile, rank point, chest popup and character item views, then has the
 * TutorialPlayerDataManager singleton load the data sets chosen by the current tutorial step. Each
 * handler overwrites its view's lists, slots or labels from InventoryClone, PlayerModelClone and
 * PropertyClone. Other public methods drive chest slots, main menu visibility and the account exp
 * bar for single steps, and OnDestroy removes the handlers.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHelperUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance whose Start runs. Later instances leave it unchanged, and
    /// OnDestroy does not reset it.
    /// </summary>
    public static TutorialHelperUI instance;
    /// <summary>
    /// Views whose events AddListener hooks and whose lists and slots the Custom methods overwrite
    /// with tutorial data.
    /// </summary>
    public InventoryUI inventoryUI;
    public EquipmentUI equipmentUI;
    public AbilityListSelect abilityListSelect;
    public AbilityUI abilityUI;
    public UpgradeItemUI upgradeItemUI;
    public ControllCharacterMenu controllCharacterMenu;
    public UserProfileUI userProfileUI;
    public MainMenuUI mainMenuUI;

    /// <summary>
    /// Activated in Start only on the tutorial path, when the reference is set.
    /// </summary>
    public GameObject btnBattle;
    /// <summary>
    /// Fill image and label written by UpdateExpPlayerData. Fill runs from 0 to 1, and is forced to
    /// 1 at the level cap.
    /// </summary>
    public Image Img_Exp;
    public Text Txt_Exp;

    /// <summary>
    /// Maps each MainUITutorialIndex.Index to its GameObject. It is created lazily by
    /// CollectAllMainUIObj and kept across calls, so later scans overwrite entries with the same
    /// index.
    /// </summary>
    private Dictionary<int, GameObject> listMainUIObj;

    /// <summary>
    /// The order is: register the instance, return early when there is no controller or the
    /// tutorial is skipped, subscribe before loading tutorial data, then branch on whether the
    /// current step is an intro. When isTutorial is false and the tutorial is not skipped, nothing
    /// is hooked or loaded.
    /// </summary>
    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Without a TutorialController no handler is subscribed, and OnDestroy also skips
        // RemoveListener.
        if (TutorialController.instance == null)
        {
            return;
        }

        if (TutorialController.instance.isSkipTutorial)
        {
            // Player data is requested only when PlayerMe exists and owns no characters. The
            // method returns before any handler is hooked, so views keep their live data.
            if (SGPlayersManager.PlayerMe != null && SGPlayersManager.PlayerMe.Inventory.listCharacters.Count <= 0)
            {
                TutorialController.instance.GetPlayerData();
            }
            return;
        }

        if (TutorialController.instance.isTutorial)
        {
            // Subscribing happens first, so events the views raise after this point already reach
            // the handlers. The handlers read the clones that the following Load calls fill.
            AddListener();

            // Each Load call takes an index from the current tutorial step, so the ability,
            // equipment and profile sets can be chosen separately per step.
            LoadAbilityDataTutorial();
            LoadEquipmentDataTutorial();
            LoadAbilityEquippedDataTutorial();
            LoadItemEquippedDataTutorial();
            LoadUserProfileDataTutorial();
            // Repeats the profile load, then copies gold, gem, level, exp and rank point from the
            // clones into PlayerMe.
            UpdateUserProfileDataTutorial();

            if (btnBattle != null)
            {
                btnBattle.SetActive(true);
            }

            // Resets the global time scale to normal speed, whatever value was in effect before
            // this scene, so Time-scaled updates and tweens here run at regular speed.
            Time.timeScale = 1.0f;
        }

        // For a non-intro step, the tutorial moves to its next index on this menu and hides the
        // loading panel. The intro branch instead opens the tutorial battle scene 0 and shows the
        // loading panel.
        if (TutorialController.instance.isTutorial && !TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isIntro)
        {
            TutorialController.instance.ShowNextTutorialIndex();
            TutorialController.instance.HidePanelLoading();
            TutorialController.instance.LoadCustomPlayerMeDataOnDisconnected();
        }
        else if (TutorialController.instance.isTutorial && TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isIntro)
        {
            TutorialController.instance.OpenSceneTutorialBattle(0);
            TutorialController.instance.ShowPanelLoading();
        }
    }

    private void OnDestroy()
    {
        // Removal depends on isTutorial at destroy time. The static events on PopupChestInfo,
        // PopupOpenChest and CharacterItemPrefab keep a reference to this component until they are
        // removed.
        if (TutorialController.instance != null && TutorialController.instance.isTutorial)
        {
            RemoveListener();
        }
    }

    public void LoadAbilityDataTutorial()
    {
        // The ability index of the current step selects which tutorial ability set the manager
        // loads into its clones.
        int abilityIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialAbilityIndex;
        Singleton<TutorialPlayerDataManager>.Instance.LoadAbilityDataByIndex(abilityIndex);
    }

    public void LoadEquipmentDataTutorial()
    {
        int equipmentIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialEquipmentIndex;
        Singleton<TutorialPlayerDataManager>.Instance.LoadEquipmentDataByIndex(equipmentIndex);
    }

    public void LoadAbilityEquippedDataTutorial()
    {
        // Uses the same step ability index as LoadAbilityDataTutorial, so the ability list and the
        // equipped abilities come from one data set.
        int abilityIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialAbilityIndex;
        Singleton<TutorialPlayerDataManager>.Instance.LoadAbilityEquippedDataByIndex(abilityIndex);
    }

    public void LoadItemEquippedDataTutorial()
    {
        // Uses the same step equipment index as LoadEquipmentDataTutorial, so inventory items and
        // equipped items stay consistent.
        int equipmentIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialEquipmentIndex;
        Singleton<TutorialPlayerDataManager>.Instance.LoadItemEquippedDataByIndex(equipmentIndex);
    }

    public void LoadUserProfileDataTutorial()
    {
        int userProfileIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialUserProfileIndex;
        Singleton<TutorialPlayerDataManager>.Instance.LoadUserProfileByIndex(userProfileIndex);
    }

    /// <summary>
    /// Rebuilds equipmentUI.ListProfileItemCur from InventoryClone.listItems, keeping only items
    /// whose ClassItem exactly equals type. For example, type "Weapon" keeps items whose ClassItem
    /// is "Weapon" and drops "weapon" or items with a null ClassItem.
    /// </summary>
    public void CustomEquipmentDataTutorial(string type, bool _isInit = false)
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            // Clearing first discards whatever the view loaded itself, so only tutorial items
            // remain.
            equipmentUI.ListProfileItemCur.Clear();

            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems.Count >= 0)
            {
                foreach (KeyValuePair<string, ItemDetail> item in Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems)
                {                 
                    // string.Equals here is an ordinal, case-sensitive comparison. Items with a
                    // null ClassItem are skipped before the call.
                    if (item.Value.ClassItem != null && item.Value.ClassItem.Equals(type))
                    {
                        InventoryItemData data = new InventoryItemData();
                        data.instanceId = item.Key;
                        data.itemDetail.IDItem = item.Value.IDItem;
                        data.itemDetail.ItemName = item.Value.ItemName;

                        // The equipped flag comes from whether PlayerModelClone.ItemsEquipped
                        // holds the same instance id, not from the inventory item's own IsEquip
                        // value.
                        if (Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped.Find(r => r.instanceId == item.Key) != null)
                        {
                            data.itemDetail.IsEquip = true;
                        }
                        else
                        {
                            data.itemDetail.IsEquip = false;
                        }
                        
                        data.itemDetail.Type = item.Value.Type;
                        data.itemDetail.Level = item.Value.Level;
                        data.itemDetail.Star = item.Value.Star;
                        data.itemDetail.Exp = item.Value.Exp;
                        data.itemDetail.Tier = item.Value.Tier;
                        data.itemDetail.BonusAttr = item.Value.BonusAttr;
                        data.itemDetail.BonusAttrLevel = item.Value.BonusAttrLevel;

                        // The icon comes from the weapon config for weapons and from the equipment
                        // config for every other type. When the id has no config record, Icon
                        // keeps its default.
                        if (item.Value.Type == EquipmentType.Weapon)
                        {
                            ConfigWeaponRecord configWeapon = SGConfigManager.configWeapon.GetWeaponByID(item.Value.IDItem);
                            if (configWeapon != null)
                            {
                                data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(configWeapon.icon);
                            }
                        }
                        else
                        {
                            ConfigEquipmentRecord configEquipment = SGConfigManager.configEquipment.GetEquipmentByID(item.Value.IDItem);
                            if (configEquipment != null)
                            {
                                data.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(configEquipment.icon);
                            }
                        }

                        equipmentUI.ListProfileItemCur.Add(data);
                    }
                }
            }
        }      
    }

    /// <summary>
    /// Rebuilds abilityListSelect.ListAbilityCur from InventoryClone.listAbility. Abilities whose
    /// id is missing from the view's ListSkill are dropped. The equipped flag is copied from the
    /// clone's ability detail.
    /// </summary>
    public void CustomAbilityDataTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null 
            && Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility != null 
            && Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility.Count >= 0)
        {
            abilityListSelect.ListAbilityCur.Clear();

            foreach (KeyValuePair<int, AbilityDetail> ability in Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility)
            {
                if (abilityListSelect.ListSkill.ContainsKey(ability.Key))
                {
                    AbilityItemData data = new AbilityItemData();
                    data.ID = abilityListSelect.ListSkill[ability.Key].id;
                    data.ItemSkill = abilityListSelect.ListSkill[ability.Key];
                    data.Level = ability.Value.Level;
                    data.Exp = ability.Value.Exp;
                    data.IsEquip = ability.Value.IsEquip;
                    abilityListSelect.ListAbilityCur.Add(data);
                }
            }
        }
    }

    /// <summary>
    /// Refills the inventory equip slots and the characterSlot1 model from
    /// PlayerModelClone.ItemsEquipped. The weapon always goes to slot 0, and each equipment item
    /// goes to the slot after its config type.
    /// </summary>
    public void CustomItemEquippedTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            // Every slot is cleared first, so slots without a matching tutorial item show nothing
            // instead of the view's earlier data.
            ClearAllItemEquippedSlot();

            if (Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped.Count >= 0)
            {
                for (int i = 0; i < Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped.Count; i++)
                {
                    GeneralItemEquipped item = Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped[i];
                    
                        // Entries whose itemClass is neither "Weapon" nor "Equipment" are ignored.
                        // Both comparisons are case-sensitive.
                        if (item.itemClass.Equals("Weapon"))
                        {
                            InventoryItemData weaponSlot = new InventoryItemData();
                            weaponSlot.itemDetail.IDItem = item.id;
                            weaponSlot.itemDetail.IsEquip = true;
                            weaponSlot.itemDetail.Type = EquipmentType.Weapon;
                            weaponSlot.instanceId = item.instanceId;

                            ConfigWeaponRecord configWeapon = SGConfigManager.configWeapon.GetWeaponByID(item.id);
                            if (configWeapon != null)
                            {
                                weaponSlot.itemDetail.ItemName = configWeapon.displayName;
                                weaponSlot.itemDetail.Icon = SGResourceManager.GetWeaponIcon(configWeapon.icon);
                            }

                            // Level, star, exp, tier and bonus attributes come from the inventory
                            // clone only when it holds this instance id. Otherwise they keep
                            // InventoryItemData defaults.
                            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems.ContainsKey(item.instanceId))
                            {
                                weaponSlot.itemDetail.Level = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Level;
                                weaponSlot.itemDetail.Star = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Star;
                                weaponSlot.itemDetail.Exp = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Exp;
                                weaponSlot.itemDetail.Tier = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Tier;
                                weaponSlot.itemDetail.BonusAttrLevel = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].BonusAttrLevel;
                                weaponSlot.itemDetail.BonusAttr = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].BonusAttr;
                            }

                            inventoryUI.ListItemSlotEquip[0].SetDataSlot(weaponSlot);
                            // The model update goes through the ManualSingletonMono instance of
                            // ControllCharacterMenu, not the controllCharacterMenu field, and
                            // targets characterSlot1.
                            ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeWeapon(ManualSingletonMono<ControllCharacterMenu>.Instance.characterSlot1, weaponSlot.itemDetail.IDItem, weaponSlot.itemDetail.Level, weaponSlot.itemDetail.Star);
                        }
                        else if (item.itemClass.Equals("Equipment"))
                        {
                            InventoryItemData equipmentSlot = new InventoryItemData();
                            equipmentSlot.itemDetail.IDItem = item.id;
                            equipmentSlot.itemDetail.IsEquip = true;
                            equipmentSlot.instanceId = item.instanceId;
                            ConfigEquipmentRecord configEquipment = SGConfigManager.configEquipment.GetEquipmentByID(item.id);
                            if (configEquipment != null)
                            {
                                equipmentSlot.itemDetail.ItemName = configEquipment.displayName;
                                equipmentSlot.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(configEquipment.icon);
                                // For equipment, Type is taken from the config record, so an id
                                // with no config leaves Type at its default and is never placed in
                                // a slot.
                                equipmentSlot.itemDetail.Type = (EquipmentType)configEquipment.type;
                            }

                            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems.ContainsKey(item.instanceId))
                            {
                                equipmentSlot.itemDetail.Level = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Level;
                                equipmentSlot.itemDetail.Star = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Star;
                                equipmentSlot.itemDetail.Exp = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Exp;
                                equipmentSlot.itemDetail.Tier = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].Tier;
                                equipmentSlot.itemDetail.BonusAttrLevel = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].BonusAttrLevel;
                                equipmentSlot.itemDetail.BonusAttr = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[item.instanceId].BonusAttr;
                            }

                            // Equipment slots start at index 1, after the weapon at index 0. An
                            // equipment config type of 2 therefore fills ListItemSlotEquip[3]. An id
                            // missing from the config is skipped.
                            if (configEquipment != null)
                            {
                                inventoryUI.ListItemSlotEquip[(int)configEquipment.type+1].SetDataSlot(equipmentSlot);
                                ManualSingletonMono<ControllCharacterMenu>.Instance.OnChangeEquipment(ManualSingletonMono<ControllCharacterMenu>.Instance.characterSlot1, equipmentSlot.itemDetail.IDItem, equipmentSlot.itemDetail.Level, equipmentSlot.itemDetail.Star);
                            }
                        }
                    }                
            }
        }
    }

    /// <summary>
    /// Walks every ability equip slot by index. Slot i shows PlayerModelClone.AbilityEquipped[i]
    /// when that entry exists and is unequipped otherwise. For example, with 3 slots and 2 equipped
    /// abilities, slots 0 and 1 are set and slot 2 is unequipped.
    /// </summary>
    public void CustomAbilityEquippedTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            for (int i = 0; i < inventoryUI.ListAbilitySLotEquip.Count; i++)
            {
                if (i < Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.AbilityEquipped.Count)
                {
                    BaseSkill ability = SGResourceManager.GetAbilityByID(Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.AbilityEquipped[i].id);
                    // A slot whose ability id has no resource entry is left as it was, neither set
                    // nor unequipped.
                    if (ability != null)
                    {
                        // The level lookup uses the dictionary indexer, so every equipped ability
                        // id must also be a key in InventoryClone.listAbility.
                        inventoryUI.ListAbilitySLotEquip[i].SetData(new AbilityItemData { ID = ability.id, ItemSkill = ability, Level = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility[Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.AbilityEquipped[i].id].Level });
                    }
                }
                else
                {
                    inventoryUI.ListAbilitySLotEquip[i].UnEquip();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds abilityUI.ListAbilityCur from InventoryClone.listAbility with every entry unlocked.
    /// It also writes each clone level into the matching skill of the GameController demo
    /// character, which changes that object outside this view.
    /// </summary>
    public void CustomAbilityUpgradeTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null 
            && Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility != null
            && Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility.Count >= 0)
        {
            abilityUI.ListAbilityCur.Clear();

            foreach (KeyValuePair<int, AbilityDetail> ability in Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility)
            {
                // Abilities the demo character lacks are skipped for the level write but can still
                // be listed below.
                BaseSkill skill = ManualSingletonMono<GameController>.Instance.playerDemo.Character.skills.Find(r => r.id == ability.Key);
                if (skill != null)
                {
                    skill.level = ability.Value.Level;
                }

                if (abilityUI.ListSkill.ContainsKey(ability.Key))
                {
                    AbilityItemData data = new AbilityItemData();
                    data.ID = abilityUI.ListSkill[ability.Key].id;
                    data.ItemSkill = abilityUI.ListSkill[ability.Key];
                    data.Level = ability.Value.Level;
                    data.Exp = ability.Value.Exp;
                    data.IsUnlock = true;
                    abilityUI.ListAbilityCur.Add(data);
                }
            }       

        }
    }

    /// <summary>
    /// Rebuilds upgradeItemUI.ListItemCur from the inventory clone. It excludes items listed as
    /// equipped on the character and the currently selected item, and filters by class unless type
    /// is "All".
    /// </summary>
    public void CustomEquipmentUpgradeTutorial(string type, bool Init)
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            if (upgradeItemUI.ListItemCur == null)
            {
                upgradeItemUI.ListItemCur = new List<ItemUpgradeData>();
            }

            upgradeItemUI.ListItemCur.Clear();

            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems.Count > 0)
            {
                foreach (KeyValuePair<string, ItemDetail> item in Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems)
                {
                    // The selected item is compared by instance id, so ItemSelected must be
                    // non-null here. Items with a null ClassItem are skipped before the class
                    // test.
                    if (item.Value.ClassItem != null && !upgradeItemUI.ListItemEquipedCharacter.Contains(item.Key)
                        && upgradeItemUI.ItemSelected.instanceId != item.Key)
                    {
                        // "All" accepts every class. Otherwise the match is exact, so type
                        // "Equipment" keeps only items whose ClassItem is "Equipment".
                        if (type.Equals("All") || item.Value.ClassItem.Equals(type))
                        {
                            ItemUpgradeData data = new ItemUpgradeData();
                            data.id = item.Key;
                            data.itemDetail.IDItem = item.Value.IDItem;
                            data.itemDetail.ItemName = item.Value.ItemName;
                            // Unlike the equipment list, this copies IsEquip from the item itself
                            // rather than deriving it from PlayerModelClone.ItemsEquipped.
                            data.itemDetail.IsEquip = item.Value.IsEquip;
                            data.itemDetail.Type = item.Value.Type;
                            data.itemDetail.Level = item.Value.Level;
                            data.itemDetail.Star = item.Value.Star;
                            data.itemDetail.Exp = item.Value.Exp;
                            data.itemDetail.Tier = item.Value.Tier;
                            data.itemDetail.BonusAttr = item.Value.BonusAttr;
                            data.itemDetail.BonusAttrLevel = item.Value.BonusAttrLevel;

                            if (item.Value.Type == EquipmentType.Weapon)
                            {
                                ConfigWeaponRecord configWeapon = SGConfigManager.configWeapon.GetWeaponByID(item.Value.IDItem);
                                if (configWeapon != null)
                                {
                                    data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(configWeapon.icon);
                                }
                            }
                            else
                            {
                                ConfigEquipmentRecord configEquipment = SGConfigManager.configEquipment.GetEquipmentByID(item.Value.IDItem);
                                if (configEquipment != null)
                                {
                                    data.itemDetail.Icon = SGResourceManager.GetEquipmentIcon(configEquipment.icon);
                                }
                            }

                            upgradeItemUI.ListItemCur.Add(data);
                        }                      
                    }
                }
            }   
        }
    }

    /// <summary>
    /// Strips fighter 0 of weapon and equipment, then re-applies every entry of
    /// PlayerModelClone.ItemsEquipped. Level and star default to 1 and are replaced by the
    /// customData values when present.
    /// </summary>
    public void CustomCharacterMenuEquipmentTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            // Removing first means items the live data put on the model do not stay next to the
            // tutorial ones.
            RemoveAllEquipmentOnCharacterModel();

            for (int i = 0; i < Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped.Count; i++)
            {
                GeneralItemEquipped item = Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.ItemsEquipped[i];
                if (item.itemClass.Equals("Weapon"))
                {
                    if (item.customData != null)
                    {
                        // Level and star are parsed separately. For example, customData holding
                        // only "item_level" = "5" gives level 5 and star 1. int.Parse throws on a
                        // non-numeric value.
                        int lv = 1, star = 1;
                        if (item.customData.ContainsKey("item_level"))
                        {
                            lv = int.Parse(item.customData["item_level"]);
                        }

                        if (item.customData.ContainsKey("item_star"))
                        {
                            star = int.Parse(item.customData["item_star"]);
                        }
                        controllCharacterMenu.OnChangeWeapon(controllCharacterMenu.ListFighter[0], item.id, lv, star);
                    }
                    else
                    {
                        controllCharacterMenu.OnChangeWeapon(controllCharacterMenu.ListFighter[0], item.id, 1, 1);
                    }
                }
                else if (item.itemClass.Equals("Equipment"))
                {
                    // Same parsing as the weapon branch, but the item goes through
                    // OnChangeEquipment instead of OnChangeWeapon.
                    if (item.customData != null)
                    {
                        int lv = 1, star = 1;
                        if (item.customData.ContainsKey("item_level"))
                        {
                            lv = int.Parse(item.customData["item_level"]);
                        }

                        if (item.customData.ContainsKey("item_star"))
                        {
                            star = int.Parse(item.customData["item_star"]);
                        }
                        controllCharacterMenu.OnChangeEquipment(controllCharacterMenu.ListFighter[0], item.id, lv, star);
                    }
                    else
                    {
                        controllCharacterMenu.OnChangeEquipment(controllCharacterMenu.ListFighter[0], item.id, 1, 1);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Writes tutorial values into the live PlayerMe object. Level and RankPoint come from
    /// PlayerModelClone, while Gold, Gem and Exp come from PropertyClone. PlayerMe must be
    /// non-null.
    /// </summary>
    public void CustomUserProfileDataTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {

            SGPlayersManager.PlayerMe.Property.Gold = Singleton<TutorialPlayerDataManager>.Instance.PropertyClone.Gold;
            SGPlayersManager.PlayerMe.Property.Gem = Singleton<TutorialPlayerDataManager>.Instance.PropertyClone.Gem;
            SGPlayersManager.PlayerMe.Level = Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.Level;
            SGPlayersManager.PlayerMe.Property.Exp = Singleton<TutorialPlayerDataManager>.Instance.PropertyClone.Exp;
            SGPlayersManager.PlayerMe.RankPoint = Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.RankPoint;
        }
    }

    /// <summary>
    /// Pushes the clone's rank point into the main menu through OnChangedRankPoint.
    /// </summary>
    public void CustomRankPointDataTutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            mainMenuUI.OnChangedRankPoint(Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.RankPoint);
        }
    }

    /// <summary>
    /// Fills the chest info popup from the tutorial chest config of the current step. When no
    /// config matches, both counts are 0 and the gem label is blank.
    /// </summary>
    public void CustomPopupChestInfoTutorial(PopupChestInfo popupChestInfo)
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial)
        {
            int charsInChest = 0;
            int skillsInChest = 0;
            int price = 0;

            int tutorialOpenChestIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.chestIndex;
            ConfigTutorialOpenChestRecord configTutorialOpenChest = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(tutorialOpenChestIndex);
            if (configTutorialOpenChest != null)
            {
                ItemOpenChestTutorial[] itemOpenChestTutorials = configTutorialOpenChest.GetItemOpenChestTutorials();
                price = configTutorialOpenChest.gemRequired;

                if (itemOpenChestTutorials != null)
                {
                    for (int i = 0; i < itemOpenChestTutorials.Length; i++)
                    {
                        // Equipment and Weapon entries are counted into charsInChest, which fills
                        // lbNumItems. Ability entries fill lbNumCards, and other classes are not
                        // counted. For example, [Weapon, Equipment, Ability] shows "2" and "1".
                        if (itemOpenChestTutorials[i].itemClass == "Equipment" || itemOpenChestTutorials[i].itemClass == "Weapon")
                        {
                            charsInChest++;
                        }
                        else if (itemOpenChestTutorials[i].itemClass == "Ability")
                        {
                            skillsInChest++;
                        }
                    }
                }
            }

            popupChestInfo.lbNumItems.text = "" + charsInChest;
            popupChestInfo.lbNumCards.text = "" + skillsInChest;

            // A gem requirement of 0 shows an empty label instead of "0".
            if (price == 0)
            {
                popupChestInfo.lbGemRequired.text = "";
            }
            else
            {
                popupChestInfo.lbGemRequired.text = "" + price;
            }           

            // Set to -1 on every tutorial call, whether or not a config was found.
            popupChestInfo.chestSlotInCountdown = -1;
        }        
    }

    /// <summary>
    /// Sets main menu visibility for the current step. It shows every collected MainUITutorialIndex
    /// object, then hides those whose index the step's config lists. For example, a list [2, 5]
    /// hides objects 2 and 5 and shows all the others.
    /// </summary>
    public void CustomSceneMainUITutorial()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial)
        {
            CollectAllMainUIObj();

            int tutorialMainUIIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialMainUIIndex;
            ConfigTutorialMainUIRecord configTutorialMainUIIndex = SGConfigManager.configTutorialMainUI.GetConfigByIndex(tutorialMainUIIndex);
            if (configTutorialMainUIIndex != null)
            {
                int[] MainUIIndex = configTutorialMainUIIndex.GetListMainUIIndex();

                // With no config or a null index list, only the collection step runs and
                // visibility is left unchanged.
                if (MainUIIndex != null)
                {
                    foreach (KeyValuePair<int, GameObject> item in listMainUIObj)
                    {
                        item.Value.gameObject.SetActive(true);
                    }

                    for (int i = 0; i < MainUIIndex.Length; i++)
                    {
                        // Listed indices with no collected object are skipped.
                        if (listMainUIObj.ContainsKey(MainUIIndex[i]))
                        {
                            listMainUIObj[MainUIIndex[i]].SetActive(false);
                        }
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Hides the skip button on the chest opening popup during the tutorial.
    /// </summary>
    public void CustomPopupOpenChestTutorial(PopupOpenChest popupOpenChest)
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial)
        {
            popupOpenChest.buttonSkip.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws a character card from the tutorial clones. The guard returns only when a controller
    /// exists and the tutorial is off, so with no TutorialController the method still runs.
    /// </summary>
    public void CustomCharacterItemTutorial(CharacterItemPrefab charItemPrefab, PlayerCharacter data)
    {
        if (TutorialController.instance != null && !TutorialController.instance.isTutorial)
        {
            return;
        }

        charItemPrefab.CharacterData = data;
        charItemPrefab.Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + data.level;

        ConfigCharacterRecord configCharacter = SGConfigManager.configCharacter.GetCharacterByID(charItemPrefab.CharacterData.id);
        if (configCharacter != null)
        {
            charItemPrefab.Txt_Name.text = I2.Loc.LocalizationManager.GetLocalizeWithName(configCharacter.displayName);
        }

        if (configCharacter != null)
        {
            charItemPrefab.imgAvatar.sprite = SGResourceManager.GetCharacterIcon(configCharacter.avatar);
        }

        int expMax = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(charItemPrefab.CharacterData.level);
        // Fill is exp divided by the level's requirement. For example, exp 30 with expMax 120
        // gives 0.25 and "30/120". An expMax of 0 or less shows a full bar and the max label.
        charItemPrefab.Img_exp.fillAmount = expMax > 0 ? (float)charItemPrefab.CharacterData.exp / expMax : 1;
        charItemPrefab.Txt_Exp.text = charItemPrefab.CharacterData.exp + "/" + (expMax > 0 ? expMax.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);

        // The arrow shows only when a positive requirement has been reached.
        if (expMax > 0 && charItemPrefab.CharacterData.exp >= expMax)
        {
            charItemPrefab.Img_Arrow.gameObject.SetActive(true);
        }
        else
        {
            charItemPrefab.Img_Arrow.gameObject.SetActive(false);
        }

        // Only abilities equipped by this character's id are shown, in the order they appear in
        // AbilityEquipped.
        List<GeneralItemEquipped> abilityEquippedByIDChar = Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.AbilityEquipped.FindAll(r => r.idChar == data.id);
        for (int i = 0; i < charItemPrefab.AbilitySlotEquip.Count; i++)
        {
            if(i < abilityEquippedByIDChar.Count)
            {
                AbilityItemData abilityItemEquipped = new AbilityItemData();

                abilityItemEquipped.ItemSkill = SGResourceManager.GetAbilityByID(abilityEquippedByIDChar[i].id);
                // Level starts from the equipped entry and is replaced by the inventory clone's
                // level when the ability is in listAbility. Exp falls back to 0 when it is not.
                abilityItemEquipped.Level = abilityEquippedByIDChar[i].level;

                if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility.ContainsKey(abilityEquippedByIDChar[i].id))
                {
                    abilityItemEquipped.Exp = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility[abilityEquippedByIDChar[i].id].Exp;
                    abilityItemEquipped.Level = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility[abilityEquippedByIDChar[i].id].Level;
                }
                else
                {
                    abilityItemEquipped.Exp = 0;
                }

                charItemPrefab.AbilitySlotEquip[i].SetItemData_Show(abilityItemEquipped);
            }
            else
            {
                // Slots past the character's equipped abilities are cleared.
                charItemPrefab.AbilitySlotEquip[i].SetItemData_Show_Empty();
            }         
        }
    }

    /// <summary>
    /// Updates the account exp bar from cumulative exp. The cap test uses the clone's level against
    /// the number of account level records, while the percentage uses the level argument.
    /// </summary>
    public void UpdateExpPlayerData(int cumExp, int level)
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial
            && Singleton<TutorialPlayerDataManager>.Instance != null)
        {
            if (Singleton<TutorialPlayerDataManager>.Instance.PlayerModelClone.Level >= SGConfigManager.configAccountLevel.Records.Count)
            {
                Txt_Exp.text = I2.Loc.ScriptLocalization.ABILITY_MAX;
                Img_Exp.fillAmount = 1f;
                return;
            }

            float curPercentExp = GetCurrentExpPercent(cumExp, level);
            // The percentage is the rounded ratio times 100. For example, 0.457 becomes "45.7%".
            Txt_Exp.text = (curPercentExp * 100) + "%";
            Img_Exp.fillAmount = curPercentExp;
        }
    }

    /// <summary>
    /// Returns progress within Level as a 0 to 1 fraction of cumulative XP, or 0 when Level has no
    /// config record.
    /// </summary>
    private float GetCurrentExpPercent(int Exp, int Level)
    {
        float currentPercent = 0f;
        ConfigAccountLevelRecord levelConfig = SGConfigManager.configAccountLevel.GetConfigByLevel(Level);
        if (levelConfig != null)
        {
            if (Level > 1)
            {
                // The Level - 1 record must exist, because its cumXP is read without a check.
                ConfigAccountLevelRecord prevLevelConfig = SGConfigManager.configAccountLevel.GetConfigByLevel(Level - 1);

                // Progress is measured from the previous level's threshold. For example, prev
                // cumXP 100, level cumXP 300 and Exp 190 give 90 / 200 = 0.45, rounded to 3
                // decimals.
                currentPercent = (float)System.Math.Round((((float)(Exp - prevLevelConfig.cumXP)) / ((float)(levelConfig.cumXP - prevLevelConfig.cumXP))), 3);

            }
            else
            {
                // Level 1 starts at 0, so the ratio is Exp over this level's cumXP, rounded to 2
                // decimals. For example, 45 / 100 = 0.45.
                currentPercent = (float)System.Math.Round(((float)Exp / (float)levelConfig.cumXP), 2);
            }

            // Exp below the previous threshold or above this one is clamped to 0 or 1.
            currentPercent = Mathf.Clamp01(currentPercent);
        }
        return currentPercent;
    }

    /// <summary>
    /// Fills a main menu chest slot for the current tutorial chest. Slot and instance id come from
    /// the config, with slot "0" and instance "0" when no config matches.
    /// </summary>
    public void AddChestToSlot()
    {
        ChestType chestType = ChestType.SILVER;
        ChestDetail chest = new ChestDetail();
        chest.id = "0";
        chest.instanceId = "0";

        int tutorialOpenChestIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.chestIndex;
        ConfigTutorialOpenChestRecord configTutorialOpenChest = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(tutorialOpenChestIndex);
        if (configTutorialOpenChest != null)
        {
            // The slot number is stored as a string in chest.id and parsed back below, so a config
            // chestSlot of 2 selects chestSlots[2].
            chest.id = configTutorialOpenChest.chestSlot.ToString();
            chest.instanceId = configTutorialOpenChest.instanceId;
            
        }
        
        //----- Set slot info
        int slot = int.Parse(chest.id);
        mainMenuUI.chestSlots[slot].chestId = chest.instanceId;
        mainMenuUI.chestSlots[slot].IsOpen = chest.checkedOpen;
        mainMenuUI.chestSlots[slot].chestType = chestType;
        mainMenuUI.chestSlots[slot].chestKey = slot;
        // chestType is fixed to SILVER here, so the switch keeps the silver bundle name.
        string bundleName = "sp_chest_silver";
        switch (chestType)
        {
            case ChestType.GOLD:
                bundleName = "sp_chest_gold"; break;
            case ChestType.PLATINUM:
                bundleName = "sp_chest_platinum"; break;
            case ChestType.CRYSTAL:
                bundleName = "sp_chest_crystal"; break;
            case ChestType.EPIC:
                bundleName = "sp_chest_epic"; break;
            case ChestType.LEGENDARY:
                bundleName = "sp_chest_legendary"; break;
            default:
                break;
        }

        mainMenuUI.chestSlots[slot].icon.sprite = SGResourceManager.GetCommonIcon(bundleName);
        if (chest.isCountdown)
        {         
            mainMenuUI.chestSlots[slot].SetTimeOpenRemaining(10800);
            mainMenuUI.chestSlots[slot].countdownObject.SetActive(true);
        }
        else
        {
            mainMenuUI.chestSlots[slot].lbTimeOpenRemaining.text = string.Empty;
            mainMenuUI.chestSlots[slot].countdownObject.SetActive(false);
            if (chest.checkedOpen)
            {
                mainMenuUI.chestSlots[slot].openGameObject.SetActive(true);
            }
        }
        // The slot is marked non-empty last, after its id, type, icon and countdown state are set.
        mainMenuUI.chestSlots[slot].IsEmpty = false;
    }

    /// <summary>
    /// Empties the chest slot from the current step's config, or slot 0 when no config matches.
    /// </summary>
    public void RemoveChestSlot()
    {
        int tutorialOpenChestIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.chestIndex;
        ConfigTutorialOpenChestRecord configTutorialOpenChest = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(tutorialOpenChestIndex);
        if (configTutorialOpenChest != null)
        {
            mainMenuUI.chestSlots[configTutorialOpenChest.chestSlot].SetEmptySlot();
        }
        else
        {
            mainMenuUI.chestSlots[0].SetEmptySlot();
        }              
    }

    /// <summary>
    /// Opens the configured chest slot and starts its countdown from the config's timeRemaining.
    /// Nothing happens without a config.
    /// </summary>
    public void UnlockChest()
    {
        int tutorialOpenChestIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.chestIndex;
        ConfigTutorialOpenChestRecord configTutorialOpenChest = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(tutorialOpenChestIndex);
        if (configTutorialOpenChest != null)
        {
            mainMenuUI.chestSlots[configTutorialOpenChest.chestSlot].IsOpen = true;
            mainMenuUI.chestSlots[configTutorialOpenChest.chestSlot].SetTimeOpenRemaining(configTutorialOpenChest.timeRemaining);
            mainMenuUI.chestSlots[configTutorialOpenChest.chestSlot].countdownObject.SetActive(true);
        }     
    }

    /// <summary>
    /// Opens the chest info dialog for the configured slot, with the chest type cast from the
    /// config's integer. Nothing happens without a config.
    /// </summary>
    public void ShowPopupChestInfo()
    {
        int tutorialOpenChestIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.chestIndex;
        ConfigTutorialOpenChestRecord configTutorialOpenChest = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(tutorialOpenChestIndex);
        if (configTutorialOpenChest != null)
        {
            ChestInfoParam param = new ChestInfoParam();
            param.slotChestUI = mainMenuUI.chestSlots[configTutorialOpenChest.chestSlot];
            param.chestType = (ChestType)configTutorialOpenChest.chestType;
            UIManager.ShowDialog(UIDialogName.PopupChestInfo, param);
        }
    }

    /// <summary>
    /// Takes the weapon off fighter 0, then removes each equipment type listed on that fighter.
    /// </summary>
    public void RemoveAllEquipmentOnCharacterModel()
    {
        if (controllCharacterMenu != null && controllCharacterMenu.ListFighter[0] != null)
        {
            controllCharacterMenu.RemoveWeapon(controllCharacterMenu.ListFighter[0]);
            for (int j = 0; j < controllCharacterMenu.ListFighter[0].listEquipment.Count; j++)
            {
                controllCharacterMenu.RemoveEquipment(controllCharacterMenu.ListFighter[0], controllCharacterMenu.ListFighter[0].listEquipment[j].equipmentType);
            }
        }      
    }

    /// <summary>
    /// Clears every equip slot so later fills start from empty slots.
    /// </summary>
    public void ClearAllItemEquippedSlot()
    {
        if (inventoryUI != null && inventoryUI.ListItemSlotEquip != null)
        {
            for (int i = 0; i < inventoryUI.ListItemSlotEquip.Count; i++)
            {
                inventoryUI.ListItemSlotEquip[i].ClearData();
            }
        }       
    }

    /// <summary>
    /// Reloads the ability set and the equipped abilities for the current step's ability index.
    /// </summary>
    public void UpdateAbilityInfo()
    {
        LoadAbilityDataTutorial();
        LoadAbilityEquippedDataTutorial();
    }

    /// <summary>
    /// Reloads the item set and the equipped items for the current step's equipment index.
    /// </summary>
    public void UpdateEquipmentInfo()
    {
        LoadEquipmentDataTutorial();
        LoadItemEquippedDataTutorial();
    }

    /// <summary>
    /// Loads the step's profile clone and copies it into PlayerMe, so later profile reads show
    /// tutorial values.
    /// </summary>
    public void UpdateUserProfileDataTutorial()
    {
        LoadUserProfileDataTutorial();
        CustomUserProfileDataTutorial();
    }

    /// <summary>
    /// When the inventory has no character, it takes the live PlayerMe character whose id matches
    /// the first CharacterEquipped entry. CharacterEquipped must then hold at least one entry.
    /// </summary>
    public void RefreshAllItemEquipped()
    {
        if(inventoryUI.CharacterData == null)
        {
            inventoryUI.CharacterData = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == SGPlayersManager.PlayerMe.CharacterEquipped[0].id);
            inventoryUI.RefreshCharacterUI();
        }
        // Reloads abilities and items into the equip slots, then has the character menu re-apply
        // fighter 0's items.
        inventoryUI.LoadAbilityEquipPlayer();
        inventoryUI.LoadItemEquippedToSlot();
        if (controllCharacterMenu != null)
        {
            controllCharacterMenu.ChangeItemEquipped(controllCharacterMenu.ListFighter[0]);
        }
    }

    #region Other Functions

    /// <summary>
    /// Scans every MainUITutorialIndex under the root of the MainGameUI transform, inactive ones
    /// included, so objects hidden by an earlier step can be found and shown again.
    /// </summary>
    private void CollectAllMainUIObj()
    {
        if (listMainUIObj == null)
        {
            listMainUIObj = new Dictionary<int, GameObject>();
        }
        if (ManualSingletonMono<MainGameUI>.Instance == null)
            return;

        MainUITutorialIndex[] mainUIObjs = ManualSingletonMono<MainGameUI>.Instance.transform.root.GetComponentsInChildren<MainUITutorialIndex>(true);
        if (mainUIObjs != null)
        {
            for (int i = 0; i < mainUIObjs.Length; i++)
            {
                // Duplicate indices keep the object found last in this scan.
                if (listMainUIObj.ContainsKey(mainUIObjs[i].Index))
                {
                    listMainUIObj[mainUIObjs[i].Index] = mainUIObjs[i].gameObject;
                }
                else
                {
                    listMainUIObj.Add(mainUIObjs[i].Index, mainUIObjs[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Applies the layout of the last configTutorialMainUI record the same way
    /// CustomSceneMainUITutorial does: show all, then hide the listed indices. Records must be
    /// non-empty.
    /// </summary>
    public void RevertAllMainMenuUI()
    {
        CollectAllMainUIObj();

        ConfigTutorialMainUIRecord configTutorialMainUIIndex = SGConfigManager.configTutorialMainUI.Records[SGConfigManager.configTutorialMainUI.Records.Count-1];
        if (configTutorialMainUIIndex != null)
        {
            int[] MainUIIndex = configTutorialMainUIIndex.GetListMainUIIndex();

            if (MainUIIndex != null)
            {
                foreach (KeyValuePair<int, GameObject> item in listMainUIObj)
                {
                    item.Value.gameObject.SetActive(true);
                }

                for (int i = 0; i < MainUIIndex.Length; i++)
                {
                    if (listMainUIObj.ContainsKey(MainUIIndex[i]))
                    {
                        listMainUIObj[MainUIIndex[i]].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every subscription here has a matching removal in RemoveListener, so additions and removals
    /// must be kept in pairs.
    /// </summary>
    void AddListener()
    {
        if(inventoryUI != null)
        {
            // equipmentUI is subscribed under the inventoryUI check, so the equipment event is
            // hooked only when inventoryUI is set.
            equipmentUI.OnCompleteLoadEquipmentItem += CustomEquipmentDataTutorial;
            inventoryUI.OnCompleteLoadAbilityItemEquipped += CustomAbilityEquippedTutorial;
            inventoryUI.OnCompleteLoadEquipmentItemEquipped += CustomItemEquippedTutorial;
           

        }

        if(abilityListSelect != null)
        {
            abilityListSelect.OnComleteLoadAbilityItem += CustomAbilityDataTutorial;
        }

        if(abilityUI != null)
        {
            abilityUI.OnCompleteLoadAbilityUpgrade += CustomAbilityUpgradeTutorial;
        }

        if(upgradeItemUI != null)
        {
            upgradeItemUI.OnCompleteLoadEquipmentUpgrade += CustomEquipmentUpgradeTutorial;
        }

        if (controllCharacterMenu != null)
        {
            controllCharacterMenu.OnChangeItemEquippedComplete += CustomCharacterMenuEquipmentTutorial;
        }

        if (controllCharacterMenu != null && controllCharacterMenu.ListFighter[0] != null)
        {
            // This subscribes to characterSlot1, while RemoveListener removes the handler from
            // ListFighter[0].
            controllCharacterMenu.characterSlot1.OnInitItemComplete += CustomCharacterMenuEquipmentTutorial;
        }

        if(userProfileUI != null)
        {
            userProfileUI.OnInitUserProfileComplete += CustomUserProfileDataTutorial;
            
        }
        if (mainMenuUI != null)
        {
            mainMenuUI.OnInitRankPointComplete += CustomRankPointDataTutorial;
        }

        // These are static events. They are hooked with no null check and outlive this component
        // until RemoveListener runs.
        PopupChestInfo.OnShownPopupChestInfo += CustomPopupChestInfoTutorial;
        PopupOpenChest.OnCompleteShowChest += CustomPopupOpenChestTutorial;
        CharacterItemPrefab.OnSetDataComplete += CustomCharacterItemTutorial;
    }

    /// <summary>
    /// Mirrors AddListener. In C#, removing a handler that was never added leaves an event
    /// unchanged.
    /// </summary>
    void RemoveListener()
    {
        if (inventoryUI != null)
        {
            equipmentUI.OnCompleteLoadEquipmentItem -= CustomEquipmentDataTutorial;
            inventoryUI.OnCompleteLoadAbilityItemEquipped -= CustomAbilityEquippedTutorial;
            inventoryUI.OnCompleteLoadEquipmentItemEquipped -= CustomItemEquippedTutorial;

        }

        if (abilityListSelect != null)
        {
            abilityListSelect.OnComleteLoadAbilityItem -= CustomAbilityDataTutorial;
        }

        if (abilityUI != null)
        {
            abilityUI.OnCompleteLoadAbilityUpgrade -= CustomAbilityUpgradeTutorial;
        }

        if (upgradeItemUI != null)
        {
            upgradeItemUI.OnCompleteLoadEquipmentUpgrade -= CustomEquipmentUpgradeTutorial;
        }

        if (controllCharacterMenu != null)
        {
            controllCharacterMenu.OnChangeItemEquippedComplete -= CustomCharacterMenuEquipmentTutorial;
        }

        if (controllCharacterMenu != null && controllCharacterMenu.ListFighter[0] != null)
        {
            controllCharacterMenu.ListFighter[0].OnInitItemComplete -= CustomCharacterMenuEquipmentTutorial;
        }

        if (userProfileUI != null)
        {
            userProfileUI.OnInitUserProfileComplete -= CustomUserProfileDataTutorial;
        }

        if (mainMenuUI != null)
        {
            mainMenuUI.OnInitRankPointComplete -= CustomRankPointDataTutorial;
        }

        PopupChestInfo.OnShownPopupChestInfo -= CustomPopupChestInfoTutorial;
        PopupOpenChest.OnCompleteShowChest -= CustomPopupOpenChestTutorial;
        CharacterItemPrefab.OnSetDataComplete -= CustomCharacterItemTutorial;
    }

    #endregion Other Functions
}
