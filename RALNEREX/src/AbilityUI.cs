using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using RALNEREX.UnityNetwork;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the abilities panel. Awake builds copies of every skill, LoadListScrolview turns them
/// into AbilityItemData entries shown four to a row in a recycled list, and OnClickAbilityItem
/// fills the detail area for the chosen entry. The equip, unequip and two-tap upgrade buttons act
/// on AbilitiSeleted.
/// </summary>
public class AbilityUI : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Set in Start to this component. The upgrade reply callback reaches the list and the
	/// selection through it.
	/// </summary>
	public static AbilityUI Instance;

	/// <summary>
	/// Raised by LoadListScrolview after the entries are rebuilt, before the row count is set and
	/// the list is sorted.
	/// </summary>
	public Action OnCompleteLoadAbilityUpgrade;

	public PlayerDemoController playerDemoCtrl;

	public List<AbilitySlotEquip> ListSLotEquip;

	public Transform ListInfoAbilityParent;

	/// <summary>
	/// ShowStatInfo hides all of these, then fills them in order from index 0. The number of
	/// children therefore caps how many stat lines one record can show.
	/// </summary>
	private AbilityLineInfoStat[] ListSlotInfoAbility;

	/// <summary>
	/// False means the next upgrade tap only previews next-level stats. True means the next tap
	/// sends the upgrade request.
	/// </summary>
	public bool StatusButtonUpgrade;

	public Camera Camera_TopUI;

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
	/// Indexed by OnClickAbilityItem: 0 when exp has reached the requirement, 1 while still
	/// filling, and 2 when no requirement is left. At least three sprites are needed.
	/// </summary>
	public Sprite[] Spr_Processfill;

	public Color[] Color_BGText;

	/// <summary>
	/// Indexed by the selected ability's rarity cast to int, so it needs one colour per rarity
	/// value.
	/// </summary>
	public Color[] Color_LevelText;

	/// <summary>
	/// Sort mode 0, 1 or 2; SortListAbility advances it and wraps back to 0.
	/// </summary>
	private int TypeSort;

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

	/// <summary>
	/// Raised at the end of OnClickAbilityItem with the entry just selected.
	/// </summary>
	public static Action<AbilityItemData> EventOnClickedItem;

	public LoopListView2 mLoopListView;

	/// <summary>
	/// Columns per recycled row; it sets both the row count and the entry index of each cell.
	/// </summary>
	private const int mItemCountPerRow = 4;

	/// <summary>
	/// Created in Start. Until then LoadListScrolview does nothing, because it checks for null
	/// first.
	/// </summary>
	public List<AbilityItemData> ListAbilityCur;

	[Space(10f)]
	public Animator Anim_Btn_Upgrade;

	public Text txt_fakePlayerName;

	public Text txt_fakeExp;

	public Text txt_fakeLevel;

	public Image img_fakeUserAvatar;

	public Image img_fakeExp;

	public DOTweenAnimation dg_fakeEffExp;

	public DOTweenAnimation dg_fakeUserInfo;

	public DOTweenAnimation[] dg_fakeEffExpObj;

	/// <summary>
	/// Number of exp effect pieces still in flight. It is set when an upgrade succeeds and counted
	/// down by OnEffectExp.
	/// </summary>
	private int xpEffCount;

	public GameObject go_imgExp;

	/// <summary>
	/// Keyed by skill id; an id seen again replaces the earlier skill.
	/// </summary>
	public Dictionary<int, BaseSkill> ListSkill = new Dictionary<int, BaseSkill>();

	/// <summary>
	/// Replaced by the selected entry's ID each time OnClickAbilityItem runs.
	/// </summary>
	public int currAbilityID = 3050500;

	public void OnPointerDown(PointerEventData data)
	{
	}

	private void Awake()
	{
		// Runs first so the stat lines are collected before any ShowStatInfo call.
		Init();
		// A fresh list, so the demo player starts with exactly the copies made below.
		playerDemoCtrl.startingSkills = new List<GameObject>();
		AbilitySetting.GetSetting(GameMode.VS_1_1_AUTO);
		// Instantiate makes scene copies, so levels and stats written later never touch the
		// prefabs held by MainMenuUI.
		BaseSkill[] skills = MainMenuUI.instance.ListskillBase.ToList().ConvertAll(UnityEngine.Object.Instantiate).ToArray();
		for (int i = 0; i < skills.Length; i++)
		{
			BaseSkill baseSkill = AbilitySetting.ApplySetting(skills[i]);
			baseSkill.LoadStatDefault();
			// Uses the indexer rather than Add, so a repeated id overwrites instead of throwing.
			// startingSkills still receives both objects.
			ListSkill[baseSkill.id] = baseSkill;
			playerDemoCtrl.startingSkills.Add(baseSkill.gameObject);
		}
		// Innate skills get the same treatment and share the id space, so an innate id equal to a
		// regular one replaces it in ListSkill.
		BaseSkill[] innateSkills = MainMenuUI.instance.ListInnateskillBase.ToList().ConvertAll(UnityEngine.Object.Instantiate).ToArray();
		// This loop runs over the source array's length. innateSkills is built from the same array, so
		// both lengths are equal.
		for (int j = 0; j < MainMenuUI.instance.ListInnateskillBase.Length; j++)
		{
			BaseSkill baseSkill2 = AbilitySetting.ApplySetting(innateSkills[j]);
			baseSkill2.LoadStatDefault();
			ListSkill[baseSkill2.id] = baseSkill2;
			playerDemoCtrl.startingSkills.Add(baseSkill2.gameObject);
		}
	}

	private void OnEnable()
	{
		Go_GroupAbilityShow.SetActive(value: true);
		ManualSingletonMono<GameController>.Instance.playerDemo.ResetPositionAndPlay();
		Go_HUDManager.gameObject.SetActive(value: false);
		// On the first enable this runs before Start, while ListAbilityCur is still null, so it
		// returns at once. Start then builds the list with initview set. Later enables only resize
		// and re-sort.
		LoadListScrolview();
		// Puts each exp effect piece back on the exp bar with its image visible, ready for the
		// next upgrade.
		foreach (DOTweenAnimation fx in dg_fakeEffExpObj)
		{
			fx.GetComponentInChildren<Image>().enabled = true;
			fx.transform.position = go_imgExp.transform.position;
			fx.gameObject.SetActive(value: true);
		}
		dg_fakeUserInfo.gameObject.SetActive(value: false);
		// With no selection yet, CanClickUpgrade returns false and the button stays off.
		Btn_Upgrade.interactable = CanClickUpgrade();
	}

	private void OnDisable()
	{
		// The Unity null test is also true for a destroyed object, so teardown skips the rest.
		if (!(Go_GroupAbilityShow == null))
		{
			Go_GroupAbilityShow.SetActive(value: false);
			Go_HUDManager.gameObject.SetActive(value: false);
			// Clears any pending preview, so the next upgrade tap starts again at the preview
			// step.
			StatusButtonUpgrade = false;
			if (AbilitiSeleted != null)
			{
				// isUpgrade defaults to false, so the stat lines go back from preview figures to
				// current values.
				ShowStatInfo(AbilitiSeleted);
			}
		}
	}

	private void Start()
	{
		Instance = base.gameObject.GetComponent<AbilityUI>();
		ListAbilityCur = new List<AbilityItemData>();
		Btn_Equip.onClick.AddListener(OnClickBtnEquip);
		Btn_UnEquip.onClick.AddListener(OnClickBtnUnEquip);
		Btn_Upgrade.onClick.AddListener(OnClickBtnUpgrade);
		// The list needs the player's inventory, so nothing is built until that player exists.
		if (!(SGPlayersManager.PlayerMe == null))
		{
			Debug.LogWarning("Start AbilityUI ");
			// The only call that passes initview true; it binds OnGetItemByIndex to the list view.
			LoadListScrolview(initview: true);
			if (ListAbilityCur.Count > 0)
			{
				// Selects whatever ended up first after the sort inside LoadListScrolview.
				OnClickAbilityItem(ListAbilityCur[0]);
				Vector3 position = base.gameObject.transform.position;
				position.x -= 5f;
			}
		}
	}

	/// <summary>
	/// Rebuilds every entry from ListSkill, then sets the row count, sorts, and updates the found
	/// counter.
	/// </summary>
	public void LoadListScrolview(bool initview = false)
	{
		if (ListAbilityCur != null)
		{
			ListAbilityCur.Clear();
			foreach (KeyValuePair<int, BaseSkill> skill in ListSkill)
			{
				ConfigAbilityUnlockRecord configById = SGConfigManager.configAbilityUnlock.GetConfigById(skill.Key);
				// Skips non-innate skills with no unlock record, and innate skills flagged as
				// testing.
				if ((configById == null && skill.Value.targetType != AbilityTargetType.Innate) || (skill.Value.targetType == AbilityTargetType.Innate && skill.Value.isTesting))
				{
					continue;
				}
				// Owned skills take level and exp from the inventory. The demo character's
				// matching skill also gets that level, so the preview plays at it.
				if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(skill.Key))
				{
					AbilityDetail abilityDetail = SGPlayersManager.PlayerMe.Inventory.listAbility[skill.Key];
					BaseSkill baseSkill = ManualSingletonMono<GameController>.Instance.playerDemo.Character.skills.Find((BaseSkill r) => r.id == skill.Key);
					if (baseSkill != null)
					{
						baseSkill.level = abilityDetail.Level;
					}
					ListAbilityCur.Add(new AbilityItemData
					{
						ID = ListSkill[skill.Key].id,
						ItemSkill = ListSkill[skill.Key],
						Level = abilityDetail.Level,
						Exp = abilityDetail.Exp,
						IsUnlock = true
					});
				}
				else
				{
					// Skills not owned are listed locked at level 1 with no exp.
					ListAbilityCur.Add(new AbilityItemData
					{
						ID = ListSkill[skill.Key].id,
						ItemSkill = ListSkill[skill.Key],
						Level = 1,
						Exp = 0,
						IsUnlock = false
					});
				}
			}
			if (OnCompleteLoadAbilityUpgrade != null)
			{
				OnCompleteLoadAbilityUpgrade();
			}
			// Rounds up; for example, 10 entries give 10 / 4 = 2 with remainder 2, so 3 rows.
			int rowCount = ListAbilityCur.Count / mItemCountPerRow;
			if (ListAbilityCur.Count % mItemCountPerRow > 0)
			{
				rowCount++;
			}
			if (initview)
			{
				mLoopListView.InitListView(rowCount, OnGetItemByIndex);
			}
			else
			{
				mLoopListView.SetListItemCount(rowCount, resetPos: false);
			}
			// Runs after the row count is set; the sort ends by refreshing the shown rows.
			SortListAbility();
			// Counts every non-testing skill in ListSkill, whether or not the filter above listed
			// it.
			int totalSkills = 0;
			foreach (KeyValuePair<int, BaseSkill> item in ListSkill)
			{
				if (!item.Value.isTesting)
				{
					totalSkills++;
				}
			}
			// Shows the localized label, then unlocked entries over that total, for example
			// "5/12".
			Txt_CardColection.text = $"{ScriptLocalization.UI_FOUND}: {ListAbilityCur.FindAll((AbilityItemData r) => r.IsUnlock).Count}/{totalSkills}";
		}
	}

	/// <summary>
	/// isSort true advances the mode first; false re-applies the current mode. Every call plays the
	/// tap sound, including calls from LoadListScrolview.
	/// </summary>
	public void SortListAbility(bool isSort = false)
	{
		SfxController.Sound.MenuBtnTap();
		// During the tutorial the order is left as is and the rows are only redrawn.
		if ((bool)TutorialController.instance && TutorialController.instance.isTutorial)
		{
			mLoopListView.RefreshAllShownItem();
			return;
		}
		if (isSort)
		{
			TypeSort++;
			if (TypeSort == 3)
			{
				TypeSort = 0;
			}
		}
		switch (TypeSort)
		{
		case 0:
		{
			Txt_Sortby.text = ScriptLocalization.ABILITY_BY_RARITY;
			List<AbilityItemData> list3 = ListAbilityCur;
			// Unlocked entries come first, because a negated bool compare puts true before false.
			// Then higher rarity comes first, then higher level. List.Sort is unstable, so full
			// ties may swap.
			list3.Sort(delegate(AbilityItemData a, AbilityItemData b)
			{
				if (a.IsUnlock == b.IsUnlock)
				{
					return (a.ItemSkill.abilityRarity != b.ItemSkill.abilityRarity) ? (-a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity)) : (-a.Level.CompareTo(b.Level));
				}
				return -a.IsUnlock.CompareTo(b.IsUnlock);
			});
			break;
		}
		case 1:
		{
			Txt_Sortby.text = ScriptLocalization.ABILITY_BY_LEVEL;
			List<AbilityItemData> list2 = ListAbilityCur;
			// Unlocked first, then higher level, then higher rarity.
			list2.Sort(delegate(AbilityItemData a, AbilityItemData b)
			{
				if (a.IsUnlock == b.IsUnlock)
				{
					return (a.Level != b.Level) ? (-a.Level.CompareTo(b.Level)) : (-a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity));
				}
				return -a.IsUnlock.CompareTo(b.IsUnlock);
			});
			break;
		}
		default:
		{
			Txt_Sortby.text = ScriptLocalization.ABILITY_BY_TYPE;
			List<AbilityItemData> list = ListAbilityCur;
			// Unlocked first, then passive before active, then higher level, then higher rarity.
			list.Sort(delegate(AbilityItemData a, AbilityItemData b)
			{
				if (a.IsUnlock == b.IsUnlock)
				{
					return (a.ItemSkill.passiveSkill != b.ItemSkill.passiveSkill) ? (-a.ItemSkill.passiveSkill.CompareTo(b.ItemSkill.passiveSkill)) : ((a.Level != b.Level) ? (-a.Level.CompareTo(b.Level)) : (-a.ItemSkill.abilityRarity.CompareTo(b.ItemSkill.abilityRarity)));
				}
				return -a.IsUnlock.CompareTo(b.IsUnlock);
			});
			break;
		}
		}
		mLoopListView.RefreshAllShownItem();
	}

	/// <summary>
	/// index is a row number. Each of its four cells maps to entry index*4+i; for example, row 2,
	/// cell 1 is entry 9.
	/// </summary>
	private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		if (index < 0)
		{
			return null;
		}
		LoopListViewItem2 loopListViewItem = listView.NewListViewItem("AbilityCustomRow");
		AbilityRowCustom component = loopListViewItem.GetComponent<AbilityRowCustom>();
		// Pooled items are reused, so Init runs once per item, not once per bind.
		if (!loopListViewItem.IsInitHandlerCalled)
		{
			loopListViewItem.IsInitHandlerCalled = true;
			component.Init();
		}
		for (int i = 0; i < mItemCountPerRow; i++)
		{
			int itemIndex = index * mItemCountPerRow + i;
			// Cells past the end are hidden; with 10 entries, row 2 shows entries 8 and 9 and
			// hides its last two cells.
			if (itemIndex >= ListAbilityCur.Count)
			{
				component.mItemList[i].gameObject.SetActive(value: false);
				continue;
			}
			AbilityItemData data = ListAbilityCur[itemIndex];
			if (data != null)
			{
				component.mItemList[i].gameObject.SetActive(value: true);
				component.mItemList[i].SetDataReview(data, itemIndex);
			}
			else
			{
				component.mItemList[i].gameObject.SetActive(value: false);
			}
		}
		return loopListViewItem;
	}

	public void OnClickAbilityItem(AbilityItemData data)
	{
		SfxController.Sound.MenuBtnTap();
		currAbilityID = data.ID;
		AbilitiSeleted = data;
		// One config row per level gives the exp requirement, coin cost and player exp reward,
		// each chosen by rarity.
		ConfigUpgradeAbilityRecord configByLevel = SGConfigManager.configUpgradeAbility.GetConfigByLevel(data.Level);
		Txt_InfoName.text = LocalizationManager.GetLocalizeWithName(data.ItemSkill.displayName).ToUpper();
		Txt_Level.text = $"{ScriptLocalization.UI_LEVEL} {data.Level}";
		Txt_Level.color = Color_LevelText[(int)data.ItemSkill.abilityRarity];
		int amount = configByLevel.GetAmount(data.ItemSkill.abilityRarity);
		// A requirement of 0 or less shows the max label instead, for example "40/MAX".
		Txt_Exp.text = $"{data.Exp}/{((amount > 0) ? amount.ToString() : ScriptLocalization.ABILITY_MAX)}";
		int coin = configByLevel.GetCoin(data.ItemSkill.abilityRarity);
		Txt_CoinUpgrade.text = ((coin > 0) ? coin.ToString() : ScriptLocalization.ABILITY_MAX);
		int expGain = configByLevel.GetExpGain(data.ItemSkill.abilityRarity);
		txt_expUser.text = ((expGain > 0) ? $"+{expGain}" : "-");
		Txt_Description.text = LocalizationManager.GetLocalizeWithDesc(data.ItemSkill.displayName);
		// Reselecting cancels any pending preview, so the next upgrade tap previews again.
		StatusButtonUpgrade = false;
		// Same test as CanClickUpgrade: enough exp for a positive requirement, and enough gold for
		// the cost.
		if (data.Exp >= amount && amount > 0 && SGPlayersManager.PlayerMe.Property.Gold >= configByLevel.GetCoin(data.ItemSkill.abilityRarity))
		{
			Btn_Upgrade.interactable = true;
			if (Txt_UpgradeMax.gameObject.activeInHierarchy)
			{
				Txt_UpgradeMax.gameObject.SetActive(value: false);
			}
			if (!Go_GroupUpgrade.activeInHierarchy)
			{
				Go_GroupUpgrade.SetActive(value: true);
			}
		}
		else
		{
			// A negative requirement counts as maxed and swaps the upgrade group for the max text.
			// A requirement of exactly 0 keeps the group shown but disabled.
			if (amount < 0)
			{
				Go_GroupUpgrade.SetActive(value: false);
				Txt_UpgradeMax.gameObject.SetActive(value: true);
			}
			else
			{
				Txt_UpgradeMax.gameObject.SetActive(value: false);
				Go_GroupUpgrade.SetActive(value: true);
			}
			Btn_Upgrade.interactable = false;
			StatusButtonUpgrade = false;
		}
		string rarityText = ADUtils.GetAbilityRarityText(data.ItemSkill.abilityRarity);
		string typeText = ((!data.ItemSkill.passiveSkill) ? $"<color=#60E6FA>{ScriptLocalization.ABILITY_TYPE_ACTIVE}</color>" : $"<color=#60E6FA>{ScriptLocalization.ABILITY_TYPE_PASSIVE}</color>");
		Txt_Rarity.text = $"{rarityText.ToUpper()}\t-\t{typeText.ToUpper()}";
		// Innate abilities never show the arrow and keep whatever sprite the bar already has.
		if (data.ItemSkill.targetType == AbilityTargetType.Innate)
		{
			Img_ArrowUpgrade.gameObject.SetActive(value: false);
		}
		else if (amount <= 0)
		{
			Img_ArrowUpgrade.gameObject.SetActive(value: false);
			Img_Exp.sprite = Spr_Processfill[2];
		}
		else if (data.Exp >= amount)
		{
			Img_ArrowUpgrade.gameObject.SetActive(value: true);
			Img_Exp.sprite = Spr_Processfill[0];
		}
		else
		{
			Img_ArrowUpgrade.gameObject.SetActive(value: false);
			Img_Exp.sprite = Spr_Processfill[1];
		}
		// For example, exp 30 of 50 gives 0.6, and 70 of 50 gives 1.4, clamped to 1. A requirement
		// of 0 or less shows a full bar.
		float fill = ((amount > 0) ? ((float)data.Exp / (float)amount) : 1f);
		Img_Exp.fillAmount = ((fill > 1f) ? 1f : fill);
		ShowStatInfo(data);
		// Returns the button animation to its closed state along with the reset preview flag.
		Anim_Btn_Upgrade.SetTrigger("Close");
		dg_fakeUserInfo.gameObject.SetActive(value: false);
		if (EventOnClickedItem != null)
		{
			EventOnClickedItem(data);
		}
	}

	public void OffDrag()
	{
		AbilityDragHandeler.Instance.OffDrag();
	}

	public void OnClickBtnEquip()
	{
		SfxController.Sound.MenuBtnTap();
		Go_BgDragItem.SetActive(value: true);
		// Moves the slot list under the drag position so the dragged copy can be dropped on it.
		Go_ListSlot.transform.SetParent(Go_PosSlotDragging.transform);
		AbitilyItemDragging.SetData(AbilitiSeleted);
		AbitilyItemDragging.gameObject.SetActive(value: true);
		AbitilyItemDragging.transform.position = base.gameObject.transform.position;
	}

	public void OnClickBtnUnEquip()
	{
		SfxController.Sound.MenuBtnTap();
		// Unequips every slot holding the selected ID, not just the first.
		for (int i = 0; i < ListSLotEquip.Count; i++)
		{
			if (ListSLotEquip[i].ItemData != null && ListSLotEquip[i].ItemData.ID == AbilitiSeleted.ID)
			{
				ListSLotEquip[i].UnEquip();
			}
		}
		Btn_UnEquip.gameObject.SetActive(value: false);
	}

	public void OnClickBtnUpgrade()
	{
		// The button is disabled first to block double taps while a request is in flight. It is
		// re-enabled from the current state after the preview, or once the reply arrives.
		Btn_Upgrade.interactable = false;
		// Snaps the player exp fill to its current value, so the later tween starts from there.
		UpdateFakeUserInfoPanel(forceUpdate: true);
		if (AbilitiSeleted != null)
		{
			// Second tap: the preview is showing, so the request is sent.
			if (StatusButtonUpgrade)
			{
				SfxController.Sound.BtnConfirm();
				ManualSingletonMono<SGUNet>.Instance.Request(new UpgradeLvAbilityRequest(AbilitiSeleted.ID), delegate(UpgradeLvAbilityResponse res, SGURequestUnit.State state, SGURequestUnit unit)
				{
					if (state == SGURequestUnit.State.Completed)
					{
						if (res.ErrorCode == ErrorCode.OK)
						{
							Debug.Log("Upgrade LV Ability success");
							// The reply's level and exp go into the inventory, the equipped entry
							// and the list entry. Reselecting the entry redraws the detail area
							// and clears StatusButtonUpgrade.
							SGPlayersManager.PlayerMe.Inventory.listAbility[res.ItemId].Level = res.Item_Level;
							SGPlayersManager.PlayerMe.Inventory.listAbility[res.ItemId].Exp = res.Item_Exp;
							GeneralItemEquipped generalItemEquipped = SGPlayersManager.PlayerMe.AbilityEquipped.Find((GeneralItemEquipped r) => r.id == res.ItemId);
							if (generalItemEquipped != null)
							{
								generalItemEquipped.level = res.Item_Level;
							}
							AbilityItemData abilityItemData = Instance.ListAbilityCur.Find((AbilityItemData r) => r.ID == res.ItemId);
							if (abilityItemData != null)
							{
								abilityItemData.Level = res.Item_Level;
								abilityItemData.Exp = res.Item_Exp;
								SGPlayersManager.PlayerMe.Property.Gold = res.Coin;
								Debug.Log("Upgrade LV Ability success ====> update gold: " + res.Coin);
								Instance.OnClickAbilityItem(abilityItemData);
							}
							Instance.mLoopListView.RefreshAllShownItem();
							Btn_Upgrade.interactable = CanClickUpgrade();
							dg_fakeUserInfo.gameObject.SetActive(value: true);
							dg_fakeUserInfo.DOPause();
							dg_fakeUserInfo.gameObject.AsRectTransform().anchoredPosition = Vector2.zero;
							// OnEffectExp counts this down once per piece and replays the player
							// panel when it reaches zero.
							xpEffCount = dg_fakeEffExpObj.Length;
							foreach (DOTweenAnimation fx in dg_fakeEffExpObj)
							{
								fx.GetComponentInChildren<Image>().enabled = true;
								fx.transform.position = go_imgExp.transform.position;
								fx.DORestart(true);
							}
							Anim_Btn_Upgrade.SetTrigger("End");
						}
						else
						{
							// StatusButtonUpgrade stays true here, so the next tap sends the
							// request again without a preview.
							Debug.LogError("Upgrade LV Ability Error: " + (int)res.ErrorCode);
							ServerErrorHandler.HandleError(res.ErrorCode);
							Anim_Btn_Upgrade.SetTrigger("Close");
							Btn_Upgrade.interactable = CanClickUpgrade();
						}
					}
					else
					{
						// For an unfinished request state, the preview is dropped and the next tap
						// previews again.
						StatusButtonUpgrade = false;
						Anim_Btn_Upgrade.SetTrigger("Close");
						Btn_Upgrade.interactable = CanClickUpgrade();
					}
				});
			}
			else
			{
				// First tap: shows next-level stats and sets the flag so the next tap sends the
				// request.
				SfxController.Sound.MenuBtnTap();
				Anim_Btn_Upgrade.SetTrigger("Upgrade");
				StatusButtonUpgrade = true;
				ShowStatInfo(AbilitiSeleted, isUpgrade: true);
				Btn_Upgrade.interactable = CanClickUpgrade();
			}
		}
	}

	/// <summary>
	/// Innate abilities have no level or exp, so the upgrade button, level, exp text and bar are
	/// hidden.
	/// </summary>
	public void SetInnateLayout(bool innateAbility)
	{
		Btn_Upgrade.gameObject.SetActive(!innateAbility);
		Txt_Level.gameObject.SetActive(!innateAbility);
		Txt_Exp.gameObject.SetActive(!innateAbility);
		Img_Exp.gameObject.SetActive(!innateAbility);
	}

	/// <summary>
	/// Hides every stat line, then fills from index 0. A missing stats record therefore leaves the
	/// area blank.
	/// </summary>
	public void ShowStatInfo(AbilityItemData data, bool isUpgrade = false)
	{
		if (data.ItemSkill.targetType == AbilityTargetType.Innate)
		{
			SetInnateLayout(innateAbility: true);
		}
		else
		{
			SetInnateLayout(innateAbility: false);
		}
		ConfigAbilityStatsRecord configByid = SGConfigManager.configAbilityStats.GetConfigByid(data.ID);
		AbilityLineInfoStat[] listSlotInfoAbility = ListSlotInfoAbility;
		for (int i = 0; i < listSlotInfoAbility.Length; i++)
		{
			listSlotInfoAbility[i].gameObject.SetActive(value: false);
		}
		if (configByid == null)
		{
			return;
		}
		int num = 0;
		if (!data.ItemSkill.isSummmon)
		{
			Dictionary<string, BaseStat> dicStatByLevel = configByid.GetDicStatByLevel(data.Level);
			if (dicStatByLevel == null)
			{
				return;
			}
			{
				foreach (KeyValuePair<string, BaseStat> item2 in dicStatByLevel)
				{
					// A value of -1 marks a stat shown as text from the skill's specification; it
					// is skipped if the specification has no such key.
					if (item2.Value.Value == -1f)
					{
						if (data.ItemSkill.specification.ContainsKey(item2.Key))
						{
							ListSlotInfoAbility[num].SetData(item2.Key, item2.Value.Name, data.ItemSkill.specification[item2.Key], subStat: false);
							num++;
						}
						continue;
					}
					if (isUpgrade)
					{
						// Previewing needs a next-level record holding every key listed at this
						// level, because each is read by indexer.
						Dictionary<string, BaseStat> dicStatByLevel2 = configByid.GetDicStatByLevel(data.Level + 1);
						if (item2.Value.Value > 0f)
						{
							// Current value, unit, then the change; for example, 12.5 rising to 15
							// reads "12.5 <unit> + 2.5".
							ListSlotInfoAbility[num].SetData(item2.Key, item2.Value.Name, string.Format("{0} {1} + {2}", Math.Round(item2.Value.Value, 1), item2.Key.GetUnitStat(), Math.Round(dicStatByLevel2[item2.Key].Value - item2.Value.Value, 1)), isUpgrade);
						}
						else
						{
							// For a value of 0 or less, no plus sign is added and the change
							// carries its own sign; for example, -3 falling to -4 reads "-3 <unit>
							// -1".
							ListSlotInfoAbility[num].SetData(item2.Key, item2.Value.Name, string.Format("{0} {1} {2}", Math.Round(item2.Value.Value, 1), item2.Key.GetUnitStat(), Math.Round(dicStatByLevel2[item2.Key].Value - item2.Value.Value, 1)), isUpgrade);
						}
					}
					else
					{
						ListSlotInfoAbility[num].SetData(item2.Key, item2.Value.Name, Math.Round(item2.Value.Value, 1).ToString(), isUpgrade);
					}
					num++;
				}
				return;
			}
		}
		// Summon skills show cooldown and duration from the specification, then up to two grouped
		// lines whose sub stats come from the summon record.
		SummonStat dicStatSummonByLevel = configByid.GetDicStatSummonByLevel(data.Level);
		if (data.ItemSkill.specification.ContainsKey("cooldown"))
		{
			ListSlotInfoAbility[num].SetData("cooldown", dicStatSummonByLevel.cooldown.Name, data.ItemSkill.specification["cooldown"], subStat: false);
			num++;
		}
		if (data.ItemSkill.specification.ContainsKey("duration"))
		{
			ListSlotInfoAbility[num].SetData("duration", dicStatSummonByLevel.duration.Name, data.ItemSkill.specification["duration"], subStat: false);
			num++;
		}
		if (dicStatSummonByLevel.summon != null && dicStatSummonByLevel.summon.ContainsKey("infoCount"))
		{
			// The line's own text is read from the specification by indexer, so "infoCount" must
			// be there. The info entry is removed so CurSubStat holds only the sub stats.
			ListSlotInfoAbility[num].SetData("summon", dicStatSummonByLevel.summon["infoCount"].Name, data.ItemSkill.specification["infoCount"], subStat: true);
			dicStatSummonByLevel.summon.Remove("infoCount");
			if (isUpgrade)
			{
				SummonStat dicStatSummonByLevel2 = configByid.GetDicStatSummonByLevel(data.Level + 1);
				ListSlotInfoAbility[num].data = data;
				ListSlotInfoAbility[num].CurSubStat = dicStatSummonByLevel.summon;
				ListSlotInfoAbility[num].NextLevelSubStat = dicStatSummonByLevel2.summon;
				ListSlotInfoAbility[num].isUpgrade = true;
			}
			else
			{
				ListSlotInfoAbility[num].data = data;
				ListSlotInfoAbility[num].CurSubStat = dicStatSummonByLevel.summon;
				ListSlotInfoAbility[num].isUpgrade = false;
			}
			num++;
		}
		if (dicStatSummonByLevel.summonLevel == null || !dicStatSummonByLevel.summonLevel.ContainsKey("infoLevel"))
		{
			return;
		}
		// Same pattern for the summon level group, keyed by "infoLevel".
		ListSlotInfoAbility[num].SetData("summonLevel", dicStatSummonByLevel.summonLevel["infoLevel"].Name, data.ItemSkill.specification["infoLevel"], subStat: true);
		dicStatSummonByLevel.summonLevel.Remove("infoLevel");
		if (isUpgrade)
		{
			SummonStat dicStatSummonByLevel3 = configByid.GetDicStatSummonByLevel(data.Level + 1);
			ListSlotInfoAbility[num].data = data;
			ListSlotInfoAbility[num].CurSubStat = dicStatSummonByLevel.summonLevel;
			ListSlotInfoAbility[num].NextLevelSubStat = dicStatSummonByLevel3.summonLevel;
			ListSlotInfoAbility[num].isUpgrade = true;
		}
		else
		{
			ListSlotInfoAbility[num].data = data;
			ListSlotInfoAbility[num].CurSubStat = dicStatSummonByLevel.summonLevel;
			ListSlotInfoAbility[num].isUpgrade = false;
		}
	}

	private void Init()
	{
		// GetComponentsInChildren without includeInactive returns only active lines, so every line
		// must be active when Awake runs.
		ListSlotInfoAbility = ListInfoAbilityParent.GetComponentsInChildren<AbilityLineInfoStat>();
	}

	public void OnEffectExp(GameObject go)
	{
		// Hides the piece that arrived and eases the player exp fill towards its new value.
		dg_fakeEffExp.DORestart();
		go.GetComponentInChildren<Image>().enabled = false;
		UpdateFakeUserInfoPanel();
		xpEffCount--;
		if (xpEffCount <= 0)
		{
			dg_fakeUserInfo.DORestart();
		}
	}

	/// <summary>
	/// Shares its upgrade rule with OnClickAbilityItem; no selection gives false.
	/// </summary>
	private bool CanClickUpgrade()
	{
		if (AbilitiSeleted == null)
		{
			return false;
		}
		ConfigUpgradeAbilityRecord configByLevel = SGConfigManager.configUpgradeAbility.GetConfigByLevel(AbilitiSeleted.Level);
		int amount = configByLevel.GetAmount(AbilitiSeleted.ItemSkill.abilityRarity);
		if (AbilitiSeleted.Exp >= amount && amount > 0)
		{
			return SGPlayersManager.PlayerMe.Property.Gold >= configByLevel.GetCoin(AbilitiSeleted.ItemSkill.abilityRarity);
		}
		return false;
	}

	private void UpdateFakeUserInfoPanel(bool forceUpdate = false)
	{
		PlayerMeModel playerMe = SGPlayersManager.PlayerMe;
		txt_fakeLevel.text = $"Lv. {playerMe.Level}";
		txt_fakePlayerName.text = playerMe.Nickname;
		float currentExpPercent = playerMe.GetCurrentExpPercent;
		// For example, 0.4567 shows "45.67 %".
		txt_fakeExp.text = $"{(currentExpPercent * 100f).ToString("0.00")} %";
		// forceUpdate sets the fill at once; otherwise it tweens there over 3 seconds.
		if (forceUpdate)
		{
			img_fakeExp.fillAmount = currentExpPercent;
		}
		else
		{
			img_fakeExp.DOFillAmount(currentExpPercent, 3f);
		}
	}
}
