using System;
using System.Collections.Generic;
using I2.Loc;
using RALNEREX.UnityNetwork;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class AbilityUI_backup : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Set in Start from this same object's component, so it stays null until Start has run.
    /// </summary>
    public static AbilityUI_backup Instance;

    /// <summary>
    /// Invoked by LoadListScrolview after the owned abilities are turned into list entries, and
    /// again after the innate ones, so a subscriber can run twice in one load.
    /// </summary>
    public Action OnCompleteLoadAbilityUpgrade;

    public PlayerDemoController playerDemoCtrl;

    public List<AbilitySlotEquip> ListSLotEquip;

    /// <summary>
    /// Registry of every base and innate skill, keyed by skill id and filled once in Awake.
    /// LoadListScrolview only turns an inventory entry into a list entry if its id is found here.
    /// </summary>
    public Dictionary<int, BaseSkill> ListSkill = new Dictionary<int, BaseSkill>();

    public Transform ListInfoAbilityParent;
    /// <summary>
    /// Stat rows found under ListInfoAbilityParent by Init. ShowStatInfo hides all of them, then
    /// fills them from index 0 upward.
    /// </summary>
    AbilityLineInfoStat[] ListSlotInfoAbility;

    /// <summary>
    /// Armed flag for the two-step upgrade button. The first click sets it and shows the preview,
    /// and only a click while it is true sends the request. OnClickAbilityItem clears it, so
    /// picking another ability disarms the button.
    /// </summary>
    public bool StatusButtonUpgrade;

    public Camera Camera_TopUI;

    public GameObject ControllAbitilyItem;
    public GameObject Go_ListSlot;
    public GameObject Go_PosSlotDragging;
    public GameObject Go_Equipments;
    public GameObject Go_BgDragItem;
    public GameObject Go_GroupAbilityShow;

    public AbilityDragHandeler AbitilyItemDragging;

    public AbilityItemData AbilitiSeleted;

    public SGHUDTextManager Go_HUDManager;

    public GameObject Go_GroupUpgrade;

    public Text Txt_CardColection;
    public Text Txt_Sortby;
    /// <summary>
    /// Indexed by OnClickAbilityItem: 0 when the exp bar is full and the level can rise, 1 while
    /// exp is still filling, 2 when the config gives no exp goal.
    /// </summary>
    public Sprite[] Spr_Processfill;
    public Color[] Color_BGText;
    /// <summary>
    /// Indexed by the ability rarity cast to int, so it needs one entry per rarity value.
    /// </summary>
    public Color[] Color_LevelText;
    /// <summary>
    /// Sort mode used by SortListAbility: 0 by rarity, 1 by level, 2 by passive/active type.
    /// </summary>
    int TypeSort = 0;

    #region UpgradeCard
    public Text Txt_InfoName;
    public Text Txt_Level;
    public Text Txt_Rarity;
    public Text Txt_Exp;
    public Text Txt_CoinUpgrade;
    public Text Txt_Description;
    public Text Txt_UpgradeMax;
    public Text txt_expUser;
    public Image Img_ArrowUpgrade;
    public Image Img_Exp;
    public Button Btn_Equip;
    public Button Btn_UnEquip;
    public Button Btn_Upgrade;
    public Animator Anim_Btn_Upgrade;
    #endregion

    public LoopListView2 mLoopListView;
    /// <summary>
    /// Cells per scroll row. Row counts and the cell-to-entry mapping in OnGetItemByIndex both
    /// depend on it.
    /// </summary>
    const int mItemCountPerRow = 4;
    public List<AbilityItemData> ListAbilityCur;

    /// <summary>
    /// Replaced with the clicked entry's ID each time OnClickAbilityItem runs.
    /// </summary>
    public int currAbilityID = 3050500;

    void Awake()
    {
        // The stat rows are cached first, so ShowStatInfo can use them even if it is called before
        // Start.
        Init();
        // The demo character's starting skills are rebuilt from the same arrays as ListSkill.
        // Dictionary.Add throws if a skill id appears twice across the base and innate arrays, so
        // the ids must be unique.
        playerDemoCtrl.startingSkills = new List<GameObject>();
        for (int i = 0; i < MainMenuUI.instance.ListskillBase.Length; i++)
        {
            MainMenuUI.instance.ListskillBase[i].LoadStatDefault();
            ListSkill.Add(MainMenuUI.instance.ListskillBase[i].id, MainMenuUI.instance.ListskillBase[i]);
            playerDemoCtrl.startingSkills.Add(MainMenuUI.instance.ListskillBase[i].gameObject);
        }

        for (int i = 0; i < MainMenuUI.instance.ListInnateskillBase.Length; i++)
        {
            MainMenuUI.instance.ListInnateskillBase[i].LoadStatDefault();
            ListSkill.Add(MainMenuUI.instance.ListInnateskillBase[i].id, MainMenuUI.instance.ListInnateskillBase[i]);
            playerDemoCtrl.startingSkills.Add(MainMenuUI.instance.ListInnateskillBase[i].gameObject);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        // A press anywhere on this panel closes the item control popup. The exception is a press
        // on an object named "BtnUse", so that button still gets its own click.
        if (ControllAbitilyItem.activeInHierarchy && data.pointerEnter.gameObject.name != "BtnUse")
        {
            ControllAbitilyItem.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (ControllAbitilyItem.activeInHierarchy)
        {
            ControllAbitilyItem.SetActive(false);
        }
        // Unity runs OnEnable before Start on first activation. At that point ListAbilityCur is
        // still null, so the LoadListScrolview call below returns at once, and the real first load
        // happens in Start with initview set.
        Go_GroupAbilityShow.SetActive(true);
        GameController.Instance.playerDemo.ResetPositionAndPlay();
        Go_HUDManager.gameObject.SetActive(false);
        LoadListScrolview();
    }

    private void OnDisable()
    {
        // The null check lets teardown pass without touching the group if it is already gone.
        if (Go_GroupAbilityShow == null)
        {
            return;
        }
        Go_GroupAbilityShow.SetActive(false);
        Go_HUDManager.gameObject.SetActive(false);
    }

    private void Start()
    {
        Instance = gameObject.GetComponent<AbilityUI_backup>();
        // Creating the list here is what unlocks LoadListScrolview. Any call made before this
        // point returns early.
        ListAbilityCur = new List<AbilityItemData>();

        Btn_Equip.onClick.AddListener(OnClickBtnEquip);
        Btn_UnEquip.onClick.AddListener(OnClickBtnUnEquip);
        Btn_Upgrade.onClick.AddListener(OnClickBtnUpgrade);

        if (SGPlayersManager.PlayerMe != null)
        {
            Debug.LogWarning("Start AbilityUI ");
            // The list view is built with its item callback only on this first load. Later loads
            // from OnEnable only reset the row count.
            LoadListScrolview(true);

            if (ListAbilityCur.Count > 0)
            {
                // The first entry after sorting is selected, so the info panel is filled as soon
                // as the screen opens.
                OnClickAbilityItem(ListAbilityCur[0]);
            }
        }
    }

    public void LoadListScrolview(bool initview = false)
    {
        if (ListAbilityCur == null)
        {
            return;
        }
        // Ability entries are added first and innate entries are appended after them, so the list
        // is cleared once here, before either block runs.
        ListAbilityCur.Clear();
        // If the player owns normal abilities but no innate ones, this block sizes the view and
        // sorts. If innate ones exist, the block further down does that once both sets are in the
        // list. If neither list has entries, the list stays empty and the view is not resized.
        if (SGPlayersManager.PlayerMe.Inventory.listAbility != null && SGPlayersManager.PlayerMe.Inventory.listAbility.Count > 0)
        {
            foreach (var item in SGPlayersManager.PlayerMe.Inventory.listAbility)
            {
                // The demo character's copy of the skill gets the owned level, so the preview
                // plays at that level.
                BaseSkill skill = GameController.Instance.playerDemo.Character.skills.Find(r => r.id == item.Key);
                if (skill != null)
                {
                    skill.level = item.Value.Level;
                }
                if (ListSkill.ContainsKey(item.Key))
                {
                    AbilityItemData data = new AbilityItemData
                    {
                        ID = ListSkill[item.Key].id,
                        ItemSkill = ListSkill[item.Key],
                        Level = item.Value.Level,
                        Exp = item.Value.Exp
                    };
                    ListAbilityCur.Add(data);
                }
            }

            if (OnCompleteLoadAbilityUpgrade != null)
            {
                OnCompleteLoadAbilityUpgrade.Invoke();
            }

            if (SGPlayersManager.PlayerMe.Inventory.listInnateAbility == null || SGPlayersManager.PlayerMe.Inventory.listInnateAbility.Count == 0)
            {
                // Rows are rounded up. For example, 10 entries give 10 / 4 = 2 with remainder 2,
                // so 3 rows, and the last row shows 2 cells.
                int rowStart = ListAbilityCur.Count / mItemCountPerRow;
                if (ListAbilityCur.Count % mItemCountPerRow > 0)
                {
                    rowStart++;
                }

                if (initview)
                {
                    mLoopListView.InitListView(rowStart, OnGetItemByIndex);
                }
                else
                {
                    mLoopListView.SetListItemCount(rowStart);
                }


                // Sorting after the view is sized is safe, because SortListAbility ends by
                // refreshing the shown rows from the reordered list.
                SortListAbility();
                // Shows the owned count against the total of base plus innate skills.
                Txt_CardColection.text = string.Format("{0}: {1}/{2}", I2.Loc.ScriptLocalization.UI_FOUND, ListAbilityCur.Count, MainMenuUI.instance.ListskillBase.Length + MainMenuUI.instance.ListInnateskillBase.Length);


            }
        }
        if (SGPlayersManager.PlayerMe.Inventory.listInnateAbility != null && SGPlayersManager.PlayerMe.Inventory.listInnateAbility.Count > 0)
        {
            foreach (var item in SGPlayersManager.PlayerMe.Inventory.listInnateAbility)
            {
                BaseSkill skill = GameController.Instance.playerDemo.Character.skills.Find(r => r.id == item.Key);
                if (skill != null)
                {
                    skill.level = item.Value.Level;
                }
                if (ListSkill.ContainsKey(item.Key))
                {
                    AbilityItemData data = new AbilityItemData
                    {
                        ID = ListSkill[item.Key].id,
                        ItemSkill = ListSkill[item.Key],
                        Level = item.Value.Level,
                        Exp = item.Value.Exp
                    };
                    ListAbilityCur.Add(data);
                }
            }

            if (OnCompleteLoadAbilityUpgrade != null)
            {
                OnCompleteLoadAbilityUpgrade.Invoke();
            }

            // This is the same round-up row count as above, now counting normal and innate entries
            // together.
            int rowStart = ListAbilityCur.Count / mItemCountPerRow;
            if (ListAbilityCur.Count % mItemCountPerRow > 0)
            {
                rowStart++;
            }

            if (initview)
            {
                mLoopListView.InitListView(rowStart, OnGetItemByIndex);
            }
            else
            {
                mLoopListView.SetListItemCount(rowStart);
            }

            SortListAbility();
            Txt_CardColection.text = string.Format("{0}: {1}/{2}", I2.Loc.ScriptLocalization.UI_FOUND, ListAbilityCur.Count, MainMenuUI.instance.ListskillBase.Length + MainMenuUI.instance.ListInnateskillBase.Length);
        }

    }

    public void SortListAbility(bool isSort =  false)
    {
        // The tap sound plays on every call, including the ones LoadListScrolview makes with
        // isSort false.
        SfxController.Sound.MenuBtnTap();
        // During the tutorial the list keeps its current order and is only redrawn.
        if(TutorialController.instance != null && TutorialController.instance.isTutorial)
        {
            mLoopListView.RefreshAllShownItem();
            return;
        }

        // Only a sort-button press moves to the next mode (0 → 1 → 2 → 0). Other calls apply the
        // current mode again.
        if (isSort)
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
            ListAbilityCur.Sort((AbilityItemData a, AbilityItemData b) =>
            {
                if (a.ItemSkill.abilityRarity == b.ItemSkill.abilityRarity)
                {
                    // Both comparisons are negated to get descending order. Higher rarity comes
                    // first, and within equal rarity higher levels come first, so levels 3 and 7
                    // order as 7, 3.
                    return -(a.Level.CompareTo(b.Level));
                }
                return -(a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity));
            });
        }
        else if (TypeSort == 1)
        {
            Txt_Sortby.text = ScriptLocalization.ABILITY_BY_LEVEL;
            ListAbilityCur.Sort((AbilityItemData a, AbilityItemData b) =>
            {
                if (a.Level == b.Level)
                {
                    return -(a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity));
                }
                return -(a.Level.CompareTo(b.Level));
            });
        }
        else
        {
            Txt_Sortby.text = ScriptLocalization.ABILITY_BY_TYPE;
            ListAbilityCur.Sort((AbilityItemData a, AbilityItemData b) =>
            {
                // Negating the bool compare puts passive skills (true) before active ones. Within
                // each group, order is by level, then rarity, both descending.
                if (a.ItemSkill.passiveSkill == b.ItemSkill.passiveSkill)
                {
                    if (a.Level == b.Level)
                    {
                        return -(a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity));
                    }
                    return -(a.Level.CompareTo(b.Level));
                }
                return -(a.ItemSkill.passiveSkill.CompareTo(b.ItemSkill.passiveSkill));
            });
        }
        mLoopListView.RefreshAllShownItem();
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Called by LoopListView2 with a row index. Each row shows mItemCountPerRow consecutive
        // entries of ListAbilityCur.
        if (index < 0)
        {
            return null;
        }
        // Rows are taken from the view's "AbilityCustomRow" prefab. The flag makes row.Init run
        // only once per row object, even when it is reused.
        LoopListViewItem2 rowItem = listView.NewListViewItem("AbilityCustomRow");
        AbilityRowCustom row = rowItem.GetComponent<AbilityRowCustom>();
        if (!rowItem.IsInitHandlerCalled)
        {
            rowItem.IsInitHandlerCalled = true;
            row.Init();
        }
        for (int i = 0; i < mItemCountPerRow; i++)
        {
            // Row 2 covers entries 8 to 11. With 10 entries, cells 2 and 3 of that row point past
            // the end and are hidden.
            int itemIndex = index * mItemCountPerRow + i;
            if (itemIndex >= ListAbilityCur.Count)
            {
                row.mItemList[i].gameObject.SetActive(false);
                continue;
            }
            AbilityItemData itemData = ListAbilityCur[itemIndex];
            if (itemData != null)
            {
                row.mItemList[i].gameObject.SetActive(true);
                row.mItemList[i].SetData(itemData, itemIndex);
            }
            else
            {
                row.mItemList[i].gameObject.SetActive(false);
            }
        }
        return rowItem;
    }

    public void OnClickAbilityItem(AbilityItemData data)
    {
        SfxController.Sound.MenuBtnTap();
        currAbilityID = data.ID;
        AbilitiSeleted = data;
        // Exp goal, upgrade cost and exp gain all come from the upgrade config row for the current
        // level, picked by the ability's rarity.
        ConfigUpgradeAbilityRecord cfgUpgrade = SGConfigManager.configUpgradeAbility.GetConfigByLevel(data.Level);
        Txt_InfoName.text = LocalizationManager.GetLocalizeWithName(data.ItemSkill.displayName).ToUpper();
        Txt_Level.text = string.Format("{0} {1}", ScriptLocalization.UI_LEVEL, data.Level);
        Txt_Level.color = Color_LevelText[(int)data.ItemSkill.abilityRarity];
        int maxexp = cfgUpgrade.GetAmount(data.ItemSkill.abilityRarity);
        // A goal of 0 or less is shown as the localized max label instead of a number.
        Txt_Exp.text = string.Format("{0}/{1}", data.Exp, maxexp > 0 ? maxexp.ToString() : ScriptLocalization.ABILITY_MAX);
        int coinNext = cfgUpgrade.GetCoin(data.ItemSkill.abilityRarity);
        Txt_CoinUpgrade.text = coinNext > 0 ? coinNext.ToString() : ScriptLocalization.ABILITY_MAX;
        int expGain = cfgUpgrade.GetExpGain(data.ItemSkill.abilityRarity);
        txt_expUser.text = string.Format("+{0}", expGain);
        Txt_Description.text = LocalizationManager.GetLocalizeWithDesc(data.ItemSkill.displayName);
        // If the button animation is in its armed "Ready" clip, it is closed, so a new selection
        // never keeps an armed upgrade.
        if (Anim_Btn_Upgrade.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Ready"))
        {
            Anim_Btn_Upgrade.SetTrigger("Close");
        }
        StatusButtonUpgrade = false;
        // Upgrade is allowed only when exp has reached a positive goal and the player's gold
        // covers the cost. For example, exp 120, goal 100 and cost 500 with gold 800 enable the
        // button.
        if (data.Exp >= maxexp && maxexp > 0 && SGPlayersManager.PlayerMe.Property.Gold >= cfgUpgrade.GetCoin(data.ItemSkill.abilityRarity))
        {
            Btn_Upgrade.interactable = true;
            if (Txt_UpgradeMax.gameObject.activeInHierarchy)
            {
                Txt_UpgradeMax.gameObject.SetActive(false);
            }
            if (!Go_GroupUpgrade.activeInHierarchy)
            {
                Go_GroupUpgrade.SetActive(true);

            }
        }
        else
        {
            // A negative goal hides the upgrade group and shows the max-level text instead. Any
            // other case that cannot upgrade keeps the group visible with the button disabled.
            if (maxexp < 0)
            {
                Go_GroupUpgrade.SetActive(false);
                Txt_UpgradeMax.gameObject.SetActive(true);
            }

            else
            {
                Txt_UpgradeMax.gameObject.SetActive(false);
                Go_GroupUpgrade.SetActive(true);
            }
            Btn_Upgrade.interactable = false;
            Anim_Btn_Upgrade.SetTrigger("Close");
            StatusButtonUpgrade = false;
        }

        string rarity = ADUtils.GetAbilityRarityText(data.ItemSkill.abilityRarity);

        // Passive or active label, wrapped in a rich-text color tag, then joined with the rarity
        // by a tab-dash-tab separator.
        string type = data.ItemSkill.passiveSkill ? string.Format("<color=#60E6FA>{0}</color>", ScriptLocalization.ABILITY_TYPE_PASSIVE) : string.Format("<color=#60E6FA>{0}</color>", ScriptLocalization.ABILITY_TYPE_ACTIVE);
        Txt_Rarity.text = string.Format("{0}\t-\t{1}", rarity.ToUpper(), type.ToUpper());
        if (maxexp <= 0)
        {
            Img_ArrowUpgrade.gameObject.SetActive(false);
            Img_Exp.sprite = Spr_Processfill[2];
        }
        else if (data.Exp >= maxexp)
        {
            Img_ArrowUpgrade.gameObject.SetActive(true);
            Img_Exp.sprite = Spr_Processfill[0];
        }
        else
        {
            Img_ArrowUpgrade.gameObject.SetActive(false);
            Img_Exp.sprite = Spr_Processfill[1];
        }

        // The fill is the exp ratio capped at 1. Exp 150 against a goal of 100 gives 1.5, which is
        // drawn as 1. A goal of 0 or less shows a full bar.
        float f_procsess = maxexp > 0 ? (float)data.Exp / (float)maxexp : 1;

        Img_Exp.fillAmount = f_procsess > 1 ? 1 : f_procsess;
        ShowStatInfo(data);
    }

    public void OffDrag()
    {
        AbilityDragHandeler.Instance.OffDrag();
    }

    public void OnClickBtnEquip()
    {
        SfxController.Sound.MenuBtnTap();
        Go_BgDragItem.SetActive(true);
        // The slot list is moved under the drag position, so the slots appear next to the dragged
        // copy of the selected ability. The drag item starts at this panel's position.
        Go_ListSlot.transform.SetParent(Go_PosSlotDragging.transform);
        AbitilyItemDragging.SetData(AbilitiSeleted);
        AbitilyItemDragging.gameObject.SetActive(true);
        AbitilyItemDragging.transform.position = gameObject.transform.position;
    }

    public void OnClickBtnUnEquip()
    {
        SfxController.Sound.MenuBtnTap();
        // Every slot holding the selected ability's ID is cleared, not just the first match.
        for (int i = 0; i < ListSLotEquip.Count; i++)
        {
            if (ListSLotEquip[i].ItemData != null && ListSLotEquip[i].ItemData.ID == AbilitiSeleted.ID)
            {
                ListSLotEquip[i].UnEquip();
            }
        }
        Btn_UnEquip.gameObject.SetActive(false);
    }

    public void OnClickBtnUpgrade()
    {
        SfxController.Sound.MenuBtnTap();
        if (AbilitiSeleted != null)
        {
            if (StatusButtonUpgrade)
            {
                // The second click sends the upgrade request. On success, the reply's level and
                // exp go into the inventory, into the equipped record if there is one, and into
                // the list entry. The gold total is replaced with the reply's coin value.
                SGUNet.Instance.Request<UpgradeLvAbilityResponse>(new UpgradeLvAbilityRequest(AbilitiSeleted.ID), (res, state, unit) =>
                {
                    if (state == SGURequestUnit.State.Completed)
                    {
                        if (res.ErrorCode == ErrorCode.OK)
                        {
                            Debug.Log("Upgrade LV Ability success");
                            SGPlayersManager.PlayerMe.Inventory.listAbility[res.ItemId].Level = res.Item_Level;
                            SGPlayersManager.PlayerMe.Inventory.listAbility[res.ItemId].Exp = res.Item_Exp;
                            GeneralItemEquipped equip = SGPlayersManager.PlayerMe.AbilityEquipped.Find(r => r.id == res.ItemId);
                            if (equip != null)
                            {
                                equip.level = res.Item_Level;
                            }
                            AbilityItemData temp = ListAbilityCur.Find(r => r.ID == res.ItemId);
                            if (temp != null)
                            {
                                temp.Level = res.Item_Level;
                                temp.Exp = res.Item_Exp;
                                SGPlayersManager.PlayerMe.Property.Gold = res.Coin;
                                Debug.Log("Upgrade LV Ability success ====> update gold: " + res.Coin);
                                // Running the selection again redraws the panel with the new level
                                // and clears StatusButtonUpgrade.
                                OnClickAbilityItem(temp);
                            }
                            if (Anim_Btn_Upgrade.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Ready"))
                            {
                                Anim_Btn_Upgrade.SetTrigger("End");
                                StatusButtonUpgrade = false;
                            }

                            mLoopListView.RefreshAllShownItem();

                        }
                        else
                        {
                            if (Anim_Btn_Upgrade.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Ready"))
                            {
                                Anim_Btn_Upgrade.SetTrigger("Close");
                                StatusButtonUpgrade = false;
                            }
                            Debug.LogError("Upgrade LV Ability Error: " + (int)res.ErrorCode);
                            ServerErrorHandler.HandleError(res.ErrorCode);
                        }
                    }
                    else
                    {
                        // If the request does not complete, the button closes and disarms, and no
                        // data changes.
                        Anim_Btn_Upgrade.SetTrigger("Close");
                        StatusButtonUpgrade = false;
                    }
                }, 10, 0);
            }
            else
            {
                // The first click clears leftover triggers, so the "Upgrade" animation can start,
                // arms the button, and shows the next-level preview.
                Anim_Btn_Upgrade.ResetTrigger("Close");
                Anim_Btn_Upgrade.ResetTrigger("End");
                Anim_Btn_Upgrade.SetTrigger("Upgrade");
                StatusButtonUpgrade = true;
                ShowStatInfo(AbilitiSeleted, true);
            }
        }
    }

    public void SetInnateLayout(bool innateAbility)
    {
        // Innate abilities have no level or exp, so the upgrade, level and exp controls are hidden
        // for them.
        Btn_Upgrade.gameObject.SetActive(!innateAbility);
        Txt_Level.gameObject.SetActive(!innateAbility);
        Txt_Exp.gameObject.SetActive(!innateAbility);
        Img_Exp.gameObject.SetActive(!innateAbility);
        Img_ArrowUpgrade.gameObject.SetActive(!innateAbility);
    }

    public void ShowStatInfo(AbilityItemData data, bool isUpgrade = false)
    {
        // The layout is chosen from the skill's target type, so innate skills get the reduced
        // layout.
        if (data.ItemSkill.targetType == AbilityTargetType.Innate)
        {
            SetInnateLayout(true);
        }
        else
        {
            SetInnateLayout(false);
        }

        ConfigAbilityStatsRecord cfgAbilityStat = SGConfigManager.configAbilityStats.GetConfigByid(data.ID);

        for (int i = 0; i < ListSlotInfoAbility.Length; i++)
        {
            ListSlotInfoAbility[i].gameObject.SetActive(false);
        }

        // If the ability has no stat config, every row stays hidden.
        if (cfgAbilityStat == null)
        {
            return;
        }

        int index = 0;

        if (!data.ItemSkill.isSummmon)
        {
            Dictionary<string, BaseStat> listStatLevel = cfgAbilityStat.GetDicStatByLevel(data.Level);
            if (listStatLevel != null)
            {
                foreach (var item in listStatLevel)
                {
                    #region show health bar // health bar show as special stat with value = -1
                    // A value of -1 marks a stat whose display text comes from the skill's
                    // specification entry with the same key. If the skill has no such entry, the
                    // stat is skipped.
                    if (item.Value.Value == -1)
                    {
                        if (data.ItemSkill.specification.ContainsKey(item.Key))
                        {
                            ListSlotInfoAbility[index].SetData(item.Key, item.Value.Name, data.ItemSkill.specification[item.Key]);
                            index++;
                        }
                    }
                    #endregion
                    #region normal stat
                    else
                    {
                        if (isUpgrade)
                        {
                            Dictionary<string, BaseStat> listStatLevel1 = cfgAbilityStat.GetDicStatByLevel(data.Level + 1);
                            // The preview shows the current value plus the gain at the next level,
                            // each rounded to one decimal. For example, 12.34 now and 15.0 next
                            // give "12.3  + 2.7".
                            ListSlotInfoAbility[index].SetData(item.Key, item.Value.Name, string.Format("{0}  + {1}", Math.Round(item.Value.Value, 1), Math.Round(listStatLevel1[item.Key].Value - item.Value.Value, 1)), isUpgrade);
                        }
                        else
                        {
                            ListSlotInfoAbility[index].SetData(item.Key, item.Value.Name, Math.Round(item.Value.Value, 1).ToString(), isUpgrade);
                        }
                        index++;
                    }
                    #endregion
                }
            }
        }
        else
        {
            // Summoning skills use a separate summon stat record. Cooldown and duration text comes
            // from the skill's specification entries.
            SummonStat stat = cfgAbilityStat.GetDicStatSummonByLevel(data.Level);
            #region cooldown
            if (data.ItemSkill.specification.ContainsKey("cooldown"))
            {
                ListSlotInfoAbility[index].SetData("cooldown", stat.cooldown.Name, data.ItemSkill.specification["cooldown"]);
                index++;
            }

            #endregion

            #region duration
            if (data.ItemSkill.specification.ContainsKey("duration"))
            {
                ListSlotInfoAbility[index].SetData("duration", stat.duration.Name, data.ItemSkill.specification["duration"]);
                index++;
            }
            #endregion

            #region summon
            if (stat.summon != null && stat.summon.ContainsKey("infoCount"))
            {
                // The "infoCount" entry supplies the row's header and is then removed, so the
                // sub-stats handed to the row hold only the remaining entries. In upgrade mode the
                // row also gets the next level's sub-stats for comparison.
                ListSlotInfoAbility[index].SetData("summon", stat.summon["infoCount"].Name, data.ItemSkill.specification["infoCount"], false, true);
                stat.summon.Remove("infoCount");
                if (isUpgrade)
                {
                    SummonStat stat1 = cfgAbilityStat.GetDicStatSummonByLevel(data.Level + 1);
                    ListSlotInfoAbility[index].data = data;
                    ListSlotInfoAbility[index].CurSubStat = stat.summon;
                    ListSlotInfoAbility[index].NextLevelSubStat = stat1.summon;
                    ListSlotInfoAbility[index].isUpgrade = true;
                }
                else
                {
                    ListSlotInfoAbility[index].data = data;
                    ListSlotInfoAbility[index].CurSubStat = stat.summon;
                    ListSlotInfoAbility[index].isUpgrade = false;
                }
                index++;
            }
            #endregion

            #region summonlevel
            if (stat.summonLevel != null && stat.summonLevel.ContainsKey("infoLevel"))
            {
                // Same handling as the summon row: "infoLevel" becomes the header and is removed,
                // and the remaining level sub-stats go to the row.
                ListSlotInfoAbility[index].SetData("summonLevel", stat.summonLevel["infoLevel"].Name, data.ItemSkill.specification["infoLevel"], false, true);
                stat.summonLevel.Remove("infoLevel");
                if (isUpgrade)
                {
                    SummonStat stat1 = cfgAbilityStat.GetDicStatSummonByLevel(data.Level + 1);
                    ListSlotInfoAbility[index].data = data;
                    ListSlotInfoAbility[index].CurSubStat = stat.summonLevel;
                    ListSlotInfoAbility[index].NextLevelSubStat = stat1.summonLevel;
                    ListSlotInfoAbility[index].isUpgrade = true;
                }
                else
                {
                    ListSlotInfoAbility[index].data = data;
                    ListSlotInfoAbility[index].CurSubStat = stat.summonLevel;
                    ListSlotInfoAbility[index].isUpgrade = false;
                }
                index++;
            }

            #endregion
        }
    }
    private void Init()
    {
        // GetComponentsInChildren returns the rows in hierarchy order, which sets the order in
        // which ShowStatInfo fills them.
        ListSlotInfoAbility = ListInfoAbilityParent.GetComponentsInChildren<AbilityLineInfoStat>();
    }
}

/// <summary>
/// The level panel and its label are shown while this component is enabled and hidden when it is
/// disabled.
/// </summary>
public class AbilityBattleLogComp : MonoBehaviour
{
    public Text level;
    public RawImage icon;

    public Image image;

    public GameObject panelLevel;
    public Text lbLevel;

    void OnEnable()
    {
        panelLevel.SetActive(true);
        lbLevel.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        panelLevel.SetActive(false);
        lbLevel.gameObject.SetActive(false);
    }
}
