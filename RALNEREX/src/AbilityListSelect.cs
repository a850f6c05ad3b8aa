/*
 * Runs the ability selection screen. Awake builds ListSkill, a catalog of skill instances keyed by
 * id, by cloning the main menu's base skills and applying ability settings. LoadListScrolview
 * turns the player's owned abilities into AbilityItemData and marks the equipped ones. The
 * unequipped ones go into a looping list laid out four per row. Tapping an item fills the info
 * popup through AbilityItem. The equip and unequip buttons change ListSLotEquip, set the item's
 * flag, rebuild the menu fighter's starting skills through RefeshListAbility and refresh the grid.
 * CheckUpdateEquipAbility sends the merged equipment of all characters to the server only when it
 * differs from the local record.
 */
using DG.Tweening;
using I2.Loc;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AbilityListSelect : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; any later instance leaves it pointing at the first
    /// one.
    /// </summary>
    public static AbilityListSelect Instance;
    /// <summary>
    /// Invoked by LoadListScrolview after ListAbilityCur is rebuilt and before ListAbilityShow and
    /// the scroll view are updated.
    /// </summary>
    public Action OnComleteLoadAbilityItem;
    //UI
    public Text Txt_InfoName;
    public Image Img_Info;
    public Text Txt_Level;
    public Text Txt_Rarity;
    public Text Txt_TypeSkill;
    public Text Txt_Description;
    public Text Txt_Exp;
    /// <summary>
    /// Stat lines in the info popup; AbilityItem fills them from index 0 upward, so the array needs
    /// at least as many entries as the stats one ability shows.
    /// </summary>
    public AbilityLineInfoStat[] ListSlotInfoAbility;
    public Button Btn_Equip;
    public Button Btn_UnEquip;

    //Scrollview
    public LoopListView2 mLoopListView;
    /// <summary>
    /// Cells per scroll row; the row count is the shown item count divided by this and rounded up,
    /// e.g. 9 items give 9 / 4 = 2, plus 1 for the remainder, so 3 rows.
    /// </summary>
    const int mItemCountPerRow = 4;

    /// <summary>
    /// Every owned ability that has an entry in ListSkill, with its equip flag; rebuilt from the
    /// inventory by LoadListScrolview.
    /// </summary>
    public List<AbilityItemData> ListAbilityCur;
    /// <summary>
    /// The entries of ListAbilityCur whose IsEquip is false, in the current sort order;
    /// OnGetItemByIndex reads cells from it by index.
    /// </summary>
    public List<AbilityItemData> ListAbilityShow;

    //List
    public Text Txt_CardColection;

    /// <summary>
    /// Sort mode cycled 0, 1, 2, then back to 0 by SortListAbility: by rarity, by level, then by
    /// passive or active type.
    /// </summary>
    private int TypeSort;

    /// <summary>
    /// One skill instance per id, cloned in Awake; the list, equip and info code all read these
    /// same instances, and RefeshListAbility writes their level.
    /// </summary>
    public Dictionary<int, BaseSkill> ListSkill = new Dictionary<int, BaseSkill>();

    public BaseSkill[] DefaultSkill;

    public Text Txt_Sortby;

    void Start()
    {
        
    }

    /// <summary>
    /// The working list is created and the unequip button hooked before the player check, so both
    /// exist even when no player is loaded; in that case ListSkill stays empty.
    /// </summary>
    void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }

        ListAbilityCur = new List<AbilityItemData>();

        Btn_UnEquip.onClick.AddListener(OnClickBtnUnEquip);
        if (SGPlayersManager.PlayerMe == null)
            return;
        // Each base skill is cloned with Instantiate, passed through the VS_1_1_AUTO ability
        // settings and reset to its default stats, then stored by id, a later skill with the same
        // id replacing an earlier one. Any exception ends the loop and leaves ListSkill partly
        // filled, with only an error logged.
        try
        {
            AbilitySetting.GetSetting(GameMode.VS_1_1_AUTO);
            BaseSkill[] _listSkillDefault = MainMenuUI.instance.ListskillBase.ToList().ConvertAll(Instantiate<BaseSkill>).ToArray();
            for (int i = 0; i < _listSkillDefault.Length; i++)
            {
                BaseSkill _baseSkill = AbilitySetting.ApplySetting(_listSkillDefault[i]);
                _baseSkill.LoadStatDefault();
                ListSkill[_baseSkill.id] = _baseSkill;
            }
        }
        catch
        {
            Debug.LogError("No Load Ability default in AbitilyUI");
        }
    }

    /// <summary>
    /// While ListAbilityCur is still empty, the scroll view is initialised together with its row
    /// callback; once it holds items, later enables only reset the row count. A leftover drag item
    /// is hidden and all slot highlights are cleared.
    /// </summary>
    void OnEnable()
    {
        if(ListAbilityCur.Count == 0)
        {
            LoadListScrolview(true);
        }
        else
        {
            LoadListScrolview(false);
        }
        if (AbitilyItemDragging.gameObject.activeInHierarchy)
        {
            AbitilyItemDragging.gameObject.SetActive(false);
        }
        TurnOffAbilitySelect();
    }

    void OnDisable()
    {
        if (TutorialController.instance != null && TutorialController.instance.isTutorial)
            return;
    }


    /// <summary>
    /// Syncs ListSLotEquip with the player's saved equipment for the character shown in the
    /// inventory, and returns early when the filled slots already hold exactly the saved ids.
    /// Otherwise saved entries fill the slots in order from index 0, each taking its level from the
    /// inventory, and the remaining slots are emptied. For example, 2 saved entries and 4 slots
    /// fill slots 0 and 1 and unequip slots 2 and 3.
    /// </summary>
    public void LoadAbilityEquipPlayer()
    {
        var _listEquip = SGPlayersManager.PlayerMe.AbilityEquipped.FindAll(r => r.idChar == InventoryUI.Instance.CharacterData.id);
        if (_listEquip != null)
        {
            bool _alreadyDataEquip = true;
            //Join List already Equip
            List<AbilitySlotEquip> _listAlreadyEquip = ListSLotEquip.FindAll(r => r.ItemData != null);

            // When the counts differ, the slots are reloaded; with equal counts, only a missing id
            // leads to a rebuild.
            if (_listAlreadyEquip.Count != _listEquip.Count)
                _alreadyDataEquip = false;
            // Matching is by id only, so neither slot order nor levels are compared here.
            if (_listAlreadyEquip.Count == _listEquip.Count)
            {
                for (int i = 0; i < _listEquip.Count; i++)
                {
                    if (_listAlreadyEquip.Find(r => r.ItemData != null && r.ItemData.ID == _listEquip[i].id) == false)
                    {
                        _alreadyDataEquip = false;
                    }
                }
            }
            if (_alreadyDataEquip)
                return;

            for (int i = 0; i < ListSLotEquip.Count; i++)
            {
                if (i < _listEquip.Count)
                {
                    // The slot receives the shared catalog instance from ListSkill, not a copy.
                    BaseSkill _ability = ListSkill[_listEquip[i].id];
                    if (_ability != null)
                        ListSLotEquip[i].SetData(new AbilityItemData()
                        {
                            ID = _ability.id,
                            ItemSkill = _ability,
                            Level = SGPlayersManager.PlayerMe.Inventory.listAbility[_listEquip[i].id].Level
                        });

                }
                else
                {
                    ListSLotEquip[i].UnEquip();
                }
            }
        }
    }

    /// <summary>
    /// Builds the full list to send: entries of other characters, with idChar 0 dropped, followed
    /// by one entry per filled slot of the current character. It is sent only if its count differs
    /// from PlayerMe.AbilityEquipped or some (id, idChar) pair is missing there. For example, the
    /// same four pairs in a different order send nothing.
    /// </summary>
    public void CheckUpdateEquipAbility()
    {
        List<PFAbilityEquipped> listAbilityEquip = new List<PFAbilityEquipped>();
        //add characher khác đang equip
        for (int i = 0; i < SGPlayersManager.PlayerMe.AbilityEquipped.Count; i++)
        {
            if(SGPlayersManager.PlayerMe.AbilityEquipped[i].idChar != InventoryUI.Instance.CharacterData.id &&
                SGPlayersManager.PlayerMe.AbilityEquipped[i].idChar != 0)
            {
                listAbilityEquip.Add(new PFAbilityEquipped()
                {
                    id = SGPlayersManager.PlayerMe.AbilityEquipped[i].id,
                    idChar = SGPlayersManager.PlayerMe.AbilityEquipped[i].idChar,
                }
                    );
            }
        }

        //add characher đang chọn
        for (int i = 0; i < ListSLotEquip.Count; i++)
        {
            if (ListSLotEquip[i].ItemData != null)
            {
                listAbilityEquip.Add(new PFAbilityEquipped()
                {
                    id = ListSLotEquip[i].ItemData.ID,
                    idChar = InventoryUI.Instance.CharacterData.id
                }
               );
            }
        }
        // Without the network singleton nothing is compared or sent, and the local record keeps
        // its old contents.
        if (ManualSingletonMono<SGUNet>.Instance == null)
            return;

        bool needUpdate = false;

        if (listAbilityEquip.Count == SGPlayersManager.PlayerMe.AbilityEquipped.Count)
        {
            for(int i = 0; i < listAbilityEquip.Count; i++)
            {
                if(SGPlayersManager.PlayerMe.AbilityEquipped.Find(r=>r.id == listAbilityEquip[i].id && r.idChar == listAbilityEquip[i].idChar) == null)
                {
                    needUpdate = true;
                    break;
                }    
            }    
        }
        else
        {
            needUpdate = true;
        }    

        if (needUpdate == false)
            return;
        			
        // The callback acts only when the request state is Completed; any other error code is
        // logged and passed to ServerErrorHandler, leaving the local record unchanged.
        ManualSingletonMono<SGUNet>.Instance.Request<EquipAbilityResponse>(
        new EquipAbilityRequest(listAbilityEquip), (res, state, unit) =>
           {
               if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed)
               {
                   switch (res.ErrorCode)
                   {
                       case RALNEREX.UnityNetwork.ErrorCode.OK:

                           Debug.Log("Equip Ability success");
                           // On success the local record is replaced by the sent list. Ids not
                           // present in the inventory are dropped, and each kept entry takes its
                           // level from the inventory.
                           SGPlayersManager.PlayerMe.AbilityEquipped.Clear();
                           for(int i = 0; i < listAbilityEquip.Count; i++)
                           {
                               if(SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(listAbilityEquip[i].id))
                               {
                                   var ability = SGPlayersManager.PlayerMe.Inventory.listAbility[listAbilityEquip[i].id];
                                   GeneralItemEquipped equipped = new GeneralItemEquipped()
                                   {
                                       id = ability.ID,
                                       idChar = listAbilityEquip[i].idChar,
                                       itemClass = "Ability",
                                       level = ability.Level
                                   };

                                   SGPlayersManager.PlayerMe.AbilityEquipped.Add(equipped);
                               }
                           }    
                           break;

                       default:
                           Debug.LogError($"Equip Ability Error: {(int)res.ErrorCode}");
                           ServerErrorHandler.HandleError(res.ErrorCode);
                           break;
                   }
               }
           }, 10f);
    }

    /// <summary>
    /// Rebuilds the starting skills of the first fighter in the character menu from the filled
    /// slots, in slot order, then recomputes that fighter's stats. Each slot's level is written
    /// onto the shared catalog instance before its game object is added, so the level also stays
    /// changed for the list and info views.
    /// </summary>
    public void RefeshListAbility()
    {
        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].Controller.ClearStartingSkills();
        for (int i = 0; i < ListSLotEquip.Count; i++)
        {
            if (ListSLotEquip[i].ItemData != null)
            {
                BaseSkill _ability = ListSkill[ListSLotEquip[i].ItemData.ID];
                _ability.level = ListSLotEquip[i].ItemData.Level;
                ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].Controller.startingSkills.Add(_ability.gameObject);
            }
        }
        ManualSingletonMono<ControllCharacterMenu>.Instance.ListFighter[0].InitCharacterStats();
    }

    public GameObject Go_BgDragItem;

    public GameObject Go_PopupInfoItem;

    /// <summary>
    /// Hidden on every enable of this component if it is still active.
    /// </summary>
    public AbilityDragHandeler AbitilyItemDragging;
    /// <summary>
    /// Item last opened through AbilityItem; both equip buttons act on it.
    /// </summary>
    public AbilityItemData AbilitiSeleted;

    /// <summary>
    /// Only when a slot is selected is AbilitiSeleted put into it, marked equipped in
    /// ListAbilityCur and added to the fighter's skills. In every case the component is then
    /// hidden, highlights are cleared and the grid is refreshed, which drops the newly equipped
    /// item from the shown list.
    /// </summary>
    public void OnClickBtnEquip()
    {
        SfxController.Sound.MenuBtnTap();
        if(AbilitySlotSelected != null)
        {
            AbilitySlotSelected.SetData(AbilitiSeleted);
            AbilityItemData _abilitySelected = ListAbilityCur.Find(r => r.ID == AbilitiSeleted.ID);
            _abilitySelected.IsEquip = true;
            RefeshListAbility();
        }


        this.gameObject.SetActive(false);
        TurnOffAbilitySelect();
        RefeshListAllShowItem();
    }

    public List<AbilitySlotEquip> ListSLotEquip;

    /// <summary>
    /// Target slot for OnClickBtnEquip; while it is null, equip only closes the view.
    /// </summary>
    public AbilitySlotEquip AbilitySlotSelected;

    /// <summary>
    /// Clears the selected item's equip flag and empties every slot that holds its id, so the same
    /// id in several slots is removed from all of them. It then rebuilds the fighter and refreshes
    /// the grid, where the item shows again, before closing.
    /// </summary>
    public void OnClickBtnUnEquip()
    {
        SfxController.Sound.MenuBtnTap();
        AbilityItemData _abilitySelected = ListAbilityCur.Find(r => r.ID == AbilitiSeleted.ID);
        _abilitySelected.IsEquip = false;
        for(int i = 0; i < ListSLotEquip.Count; i++)
        {
            if(ListSLotEquip[i].ItemData != null && ListSLotEquip[i].ItemData.ID == AbilitiSeleted.ID)
            {
                ListSLotEquip[i].UnEquip();
            }
        }    
        RefeshListAbility();

        RefeshListAllShowItem();

        this.gameObject.SetActive(false);
        Btn_UnEquip.gameObject.SetActive(false);
        TurnOffAbilitySelect();
    }

    /// <summary>
    /// Hides the selection highlight on every equip slot.
    /// </summary>
    public void TurnOffAbilitySelect()
    {
        for (int i = 0; i < ListSLotEquip.Count; i++)
        {
            ListSLotEquip[i].Img_Seleced.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the info popup for one ability and shows it. The exp line uses the next-level amount
    /// for the ability's rarity from the upgrade config, and an amount of 0 or less shows the
    /// localized max label instead; e.g. exp 30 with an amount of 100 reads 30/100. The unequip
    /// button appears only when some slot holds this id.
    /// </summary>
    public void AbilityItem(AbilityItemData data)
    {
        AbilitiSeleted = data;
        
        //Main menu Info
        ConfigUpgradeAbilityRecord _levelUpInfo = SGConfigManager.configUpgradeAbility.GetConfigByLevel(data.Level);
        Txt_InfoName.text =I2.Loc.LocalizationManager.GetLocalizeWithName(data.ItemSkill.displayName);
        Img_Info.sprite = SGResourceManager.GetAbilityIcon(data.ItemSkill.iconName);
        Txt_Level.text = $"{ScriptLocalization.UI_LEVEL} {data.Level}";
        int _amount = _levelUpInfo.GetAmount(data.ItemSkill.abilityRarity);
        Txt_Exp.text = $"{data.Exp}/{(_amount > 0?_amount.ToString(): ScriptLocalization.ABILITY_MAX)}";
        Txt_Description.text = I2.Loc.LocalizationManager.GetLocalizeWithDesc(data.ItemSkill.displayName);

        Btn_UnEquip.gameObject.SetActive(false);

        for (int i = 0; i < ListSLotEquip.Count; i++)
        {
            if(ListSLotEquip[i].ItemData != null &&
                ListSLotEquip[i].ItemData.ID == data.ID)
            {
                
                Btn_UnEquip.gameObject.SetActive(true);
                break;
            }    
        }    

        // The rarity name is wrapped in a rich-text color tag chosen per rarity; a rarity outside
        // these six cases leaves the previous text in place.
        switch (data.ItemSkill.abilityRarity)
        {
            case AbilityRarity.Common:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#000000>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Epic:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#9900AE>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Immortal:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#CC6600>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Legendary:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#ff0000>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Rare:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#006600>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Ultimate:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#FF33FF>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
        }
        if (data.ItemSkill.passiveSkill)
        {
            Txt_TypeSkill.text = $"<color=#004074>{ScriptLocalization.ABILITY_TYPE_PASSIVE}</color>";
        }
        else
        {
            Txt_TypeSkill.text = $"<color=#66ff66>{ScriptLocalization.ABILITY_TYPE_ACTIVE}</color>";
        }


        //Info purpuse
        ConfigAbilityStatsRecord _statRecord = SGConfigManager.configAbilityStats.GetConfigByid(data.ID);

        // Every line is hidden before the lines are filled again from index 0.
        for (int i = 0; i < ListSlotInfoAbility.Length; i++)
        {
            ListSlotInfoAbility[i].gameObject.SetActive(false);
        }

        int index = 0;
        if (!data.ItemSkill.isSummmon)
        {
            var _dicStat = _statRecord.GetDicStatByLevel(data.Level);
            if (_dicStat != null)
            {
                foreach (var dic in _dicStat)
                {
                    // A configured value of -1 makes the line take its text from the skill's
                    // specification under the same key; if that key is absent the stat gets no
                    // line. Any other value is shown as its number.
                    if (dic.Value.Value == -1)
                    {
                        if (data.ItemSkill.specification.ContainsKey(dic.Key))
                        {
                            ListSlotInfoAbility[index].SetData(dic.Key, dic.Value.Name, data.ItemSkill.specification[dic.Key]);
                            index++;
                        }
                    }
                    else
                    {
                        ListSlotInfoAbility[index].SetData(dic.Key, dic.Value.Name, dic.Value.Value.ToString());
                        index++;
                    }
                }
            }
        }
        else
        {
            // Summon skills show fixed lines in this order: cooldown and duration when the
            // specification has them, then a count line and a level line named from the config's
            // infoCount and infoLevel header entries.
            var _dicStat = _statRecord.GetDicStatSummonByLevel(data.Level);
            if (data.ItemSkill.specification.ContainsKey("cooldown"))
            {
                ListSlotInfoAbility[index].SetData("cooldown", _dicStat.cooldown.Name, data.ItemSkill.specification["cooldown"]);
                index++;
            }
            if (data.ItemSkill.specification.ContainsKey("duration"))
            {
                ListSlotInfoAbility[index].SetData("duration", _dicStat.duration.Name, data.ItemSkill.specification["duration"]);
                index++;
            }
            if (_dicStat.summon != null && _dicStat.summon.ContainsKey("infoCount"))
            {
                // The header entry is removed before the dictionary is handed to the line as
                // CurSubStat, so the line holds only the remaining sub-stats; its text still comes
                // from the specification under infoCount.
                ListSlotInfoAbility[index].SetData("summon", _dicStat.summon["infoCount"].Name, data.ItemSkill.specification["infoCount"], false, true);
                _dicStat.summon.Remove("infoCount");
                ListSlotInfoAbility[index].data = data;
                ListSlotInfoAbility[index].CurSubStat = _dicStat.summon;
                ListSlotInfoAbility[index].isUpgrade = false;
                index++;
            }
            if (_dicStat.summonLevel != null && _dicStat.summonLevel.ContainsKey("infoLevel"))
            {
                ListSlotInfoAbility[index].SetData("summonLevel", _dicStat.summonLevel["infoLevel"].Name, data.ItemSkill.specification["infoLevel"], false, true);
                _dicStat.summonLevel.Remove("infoLevel");
                ListSlotInfoAbility[index].data = data;
                ListSlotInfoAbility[index].CurSubStat = _dicStat.summonLevel;
                ListSlotInfoAbility[index].isUpgrade = false;
                index++;
            }
        }
        Go_PopupInfoItem.gameObject.SetActive(true); 
    }
    /// <summary>
    /// Tap handler for a grid cell: it plays the tap sound, then opens the info popup.
    /// </summary>
    public void OnClickAbilityItem(AbilityItemData data)
    {
        SfxController.Sound.MenuBtnTap();
        AbilityItem(data);
    }

    /// <summary>
    /// Rebuilds ListAbilityCur from the inventory, skipping ids missing from ListSkill. An ability
    /// counts as equipped when another character has it in the saved record or when any slot here
    /// holds it. With initview the scroll view is initialised with the row callback; otherwise only
    /// its row count changes. The sort and the found/total counter are then updated. A null or
    /// empty inventory leaves everything unchanged.
    /// </summary>
    public void LoadListScrolview(bool initview = false)
    {
        if (ListAbilityCur == null)
            return;
        if (SGPlayersManager.PlayerMe.Inventory.listAbility != null && SGPlayersManager.PlayerMe.Inventory.listAbility.Count > 0)
        {
            ListAbilityCur.Clear();
            foreach (var item in SGPlayersManager.PlayerMe.Inventory.listAbility)
            {
                if (ListSkill.ContainsKey(item.Key))
                {
                    AbilityItemData data = new AbilityItemData();
                    data.ID = ListSkill[item.Key].id;
                    data.ItemSkill = ListSkill[item.Key];
                    data.Level = item.Value.Level;
                    data.Exp = item.Value.Exp;

                    //check equip
                    if (SGPlayersManager.PlayerMe.AbilityEquipped.Find(r => r.id == ListSkill[item.Key].id && r.idChar != InventoryUI.Instance.CharacterData.id) != null
                        || ListSLotEquip.Find(r => r.ItemData != null && r.ItemData.ID == ListSkill[item.Key].id))
                    {
                        data.IsEquip = true;
                    }
                    else
                    {
                        data.IsEquip = false;
                    }
                    ListAbilityCur.Add(data);
                }
            }
            if(OnComleteLoadAbilityItem != null)OnComleteLoadAbilityItem();
            // A new list object is assigned on each load, so any earlier reference to
            // ListAbilityShow keeps the old contents.
            ListAbilityShow = ListAbilityCur.FindAll(r => r.IsEquip == false);

            int lineNum = ListAbilityShow.Count / mItemCountPerRow;
            if (ListAbilityShow.Count % mItemCountPerRow > 0)
            {
                lineNum++;
            }
            if (initview)
            {
                mLoopListView.InitListView(lineNum, OnGetItemByIndex);
            }
            else
            {
                mLoopListView.SetListItemCount(lineNum, false);
            }
            // Passing false keeps TypeSort, so the chosen order survives a reload.
            SortListAbility(false);

            Txt_CardColection.text = $"{ScriptLocalization.UI_FOUND}: {ListAbilityCur.Count}/{ListSkill.Count}";
        }    
    }

    /// <summary>
    /// With isSort true the mode first advances and wraps from 2 back to 0. Every mode sorts in
    /// descending order: mode 0 by rarity then level, mode 1 by level then rarity, mode 2 passives
    /// before actives, then by level, then by rarity. List.Sort is not stable, so items that are
    /// equal on every key may swap places.
    /// </summary>
    public void SortListAbility(bool isSort = false)
    {
        if(isSort)
        {
            TypeSort++;
            if (TypeSort == 3)
            {
                TypeSort = 0;
            }
        }
        if (TypeSort == 0)
        {
            Txt_Sortby.text = ScriptLocalization.ABILITY_BY_RARITY;
            ListAbilityShow.Sort((a, b) =>
            {
                if (a.ItemSkill.abilityRarity == b.ItemSkill.abilityRarity)
                {
                    // Negating CompareTo turns ascending into descending; e.g. levels 5 and 3 give
                    // -(1) = -1, so level 5 comes first.
                    return -a.Level.CompareTo(b.Level);
                }
                else
                {
                    return -a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity);
                }
            });
        }
        else if (TypeSort == 1)
        {
            Txt_Sortby.text = ScriptLocalization.ABILITY_BY_LEVEL;
            ListAbilityShow.Sort((a, b) =>
            {
                if (a.Level == b.Level)
                {
                    return -a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity);
                }
                else
                {
                    return -a.Level.CompareTo(b.Level);
                }
            });
        }
        else
        {
            Txt_Sortby.text = ScriptLocalization.ABILITY_BY_TYPE;
            ListAbilityShow.Sort((a, b) =>
            {
                if (a.ItemSkill.passiveSkill == b.ItemSkill.passiveSkill)
                {
                    if (a.Level == b.Level)
                    {
                        return -a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity);
                    }
                    else
                    {
                        return -a.Level.CompareTo(b.Level);
                    }
                }
                else
                {
                    // For bools, true compares above false, so after negation passive skills come
                    // first.
                    return -a.ItemSkill.passiveSkill.CompareTo(b.ItemSkill.passiveSkill);
                }
            });
        }

        // Redraws the visible rows so their cells read the newly sorted list.
        mLoopListView.RefreshAllShownItem();
    }

        
    /// <summary>
    /// Rebuilds ListAbilityShow from the flags already in ListAbilityCur without reading the
    /// inventory again, so it reflects changes made by the equip buttons. With isChangeCount the
    /// view is initialised again; otherwise only its row count is set. The sort call uses its
    /// default false, which keeps the current mode.
    /// </summary>
    public void RefeshListAllShowItem(bool isChangeCount = false)
    {
        ListAbilityShow.Clear();
        ListAbilityShow = ListAbilityCur.FindAll(r => r.IsEquip == false);
        int lineNum = ListAbilityShow.Count / mItemCountPerRow;
        if (ListAbilityShow.Count % mItemCountPerRow > 0)
        {
            lineNum++;
        }
        if (isChangeCount)
            mLoopListView.InitListView(lineNum, OnGetItemByIndex);
        else
            mLoopListView.SetListItemCount(lineNum, false);
        SortListAbility();
    }

    /// <summary>
    /// Row callback: row r covers items 4r to 4r + 3 of ListAbilityShow, e.g. row 2 shows items 8
    /// to 11. Cells past the end of the list, or holding null, are hidden. A pooled
    /// AbilityCustomRow runs Init only once, which is tracked by IsInitHandlerCalled.
    /// </summary>
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        LoopListViewItem2 item = listView.NewListViewItem("AbilityCustomRow");
        AbilityRowCustom itemScript = item.GetComponent<AbilityRowCustom>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            itemScript.Init();
        }
        for (int i = 0; i < mItemCountPerRow; ++i)
        {
            int itemIdx = index * mItemCountPerRow + i;
            if (itemIdx >= ListAbilityShow.Count)
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
                continue;
            }

            AbilityItemData itemData = ListAbilityShow[itemIdx];
            if (itemData == null)
            {
                itemScript.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            itemScript.mItemList[i].gameObject.SetActive(true);
            itemScript.mItemList[i].SetData(itemData, itemIdx);
        }
        return item;
    }
}
