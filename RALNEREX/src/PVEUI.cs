/*
 * Drives the PVE tower screen: it loads the NPC for the player's tower level from the tower
 * config, shows its model, level label, rewards and ability slots, and starts a match against it.
 * OnEnable calls Init, which goes through GetNPCDataByID; that method caches npcData and npcId
 * and, for a new record, fills rewards, reads the play counter from PlayerPrefs, then builds the
 * ability slots that depend on it. Start bumps the counter, checks the player level and requests a
 * match whose reply turns the NPC into the global Challenger. Timer labels follow static events
 * subscribed only while enabled.
 */
using UnityEngine;


using System.Collections.Generic;

using UnityEngine.UI;

using I2.Loc;


using System;

using System.Reflection;



public class PVEUI : MonoBehaviour

{



    public UserProfileUI userProfileUI;



    public UserProfileRotateModel rotateModel;



    public PopupTowerLevelInfo popupTowerLevelInfo;



    public Text lbTowerLevel;



    public Transform rewardContent;



    public GameObject itemPrefab;



    public Transform abilityContent;



    public GameObject itemAbilityPrefab;



    public GameObject popupBuyTowerKey;



    public GameObject popupPVELeaderboard;



    public GameObject popupTimeRecharge;



    public GameObject popupPVEMatchReplay;



    public Text lbTimeRecharge;



    public Text lbTimeRechargeBuyTK;



    public Text lbTimeUnlimitRemaining;



    public GameObject Go_GroupPlay;



    public GameObject Go_Group_Max_LV;



    public NPCData npcData;



    /// <summary>
    /// Holds the last id passed to GetNPCDataByID before any clamping; it is the 0-based tower
    /// level and is shown as npcId + 1.
    /// </summary>
    public int npcId;



    /// <summary>
    /// PlayerPrefs keys: the first holds how many times Start was pressed on the stored level, the
    /// second that level's id; they are read in GetCountPlayTowerLevel and written in
    /// SaveCountPlayTowerLevel.
    /// </summary>
    const string COUNT_PLAY_TOWER_LEVEL = "COUNT_PLAY_TOWER_LEVEL";

    const string LASTEST_TOWER_LEVEL = "LASTEST_TOWER_LEVEL";

    int countPlayTowerLevel;

    int lastestTowerLevel;





    public BaseSkill[] DefaultSkill;



    /// <summary>
    /// Skill prefabs keyed by skill id, filled by GetAllSkillData the first time SetAbilityData
    /// finds it empty and used to look up each NPC ability's icon.
    /// </summary>
    public Dictionary<int, BaseSkill> ListSkill = new Dictionary<int, BaseSkill>();





    public List<PFLeaderboardInfo> pveLeaderBoard;



    void Start()
    {
    }



    void Init()

    {

        GetNPCDataByID(SGPlayersManager.PlayerMe.Property.TowerLevel);

    }



    private void OnEnable()

    {

        UserProfileUI.instance.ActiveHomeButton(true);

        if (UserProfileModelManager.instance != null)

        {

            UserProfileModelManager.instance.EnableUserProfileModel();

        }

        Init();

        if (userProfileUI != null)
        {

            userProfileUI.ShowBtnTowerKey();
        }

        // Pushes the current remaining time first so the label is filled before the next change
        // event arrives; both subscriptions below are removed again in OnDisable.
        OnTimeUnlitedTKChanged(GlobalTimer.timeUnlimitedTowerKeyLeft);

        GlobalTimer.timeUnlimitedTowerKeyLeftChanged += OnTimeUnlitedTKChanged;

        MainMenuUI.OnChangeTimeRechargeTK += OnChangeTimeRechargeTK;

    }



    private void OnDisable()

    {

        UserProfileUI.instance.ActiveHomeButton(false);

        if (UserProfileModelManager.instance != null)

        {

            UserProfileModelManager.instance.DisableUserProfileModel();

        }

        GlobalTimer.timeUnlimitedTowerKeyLeftChanged -= OnTimeUnlitedTKChanged;

        MainMenuUI.OnChangeTimeRechargeTK -= OnChangeTimeRechargeTK;

        userProfileUI.btnTowerKey.SetActive(false);

    }



    /// <summary>
    /// Returns at once when the same id is asked for and data is loaded. Otherwise an id past the
    /// last record is clamped to Records.Count: with 50 records, id 60 becomes 50. The UI setup
    /// runs only if GetConfigByid returns a record, but the play and max-level groups are switched
    /// either way; a clamped id is always above Count - 1, so any id of 50 or more shows the
    /// max-level group.
    /// </summary>
    public void GetNPCDataByID(int id)

    {

        if (npcData != null && npcId == id)

        {

            return;

        }

        // npcId keeps the unclamped id, so repeating the same out-of-range id still takes the
        // early return.
        npcId = id;

        if (id > SGConfigManager.configPVETowerTheLight.Records.Count - 1)

        {

            id = SGConfigManager.configPVETowerTheLight.Records.Count;

        }

        ConfigPVETowerTheLightRecord configNPC = SGConfigManager.configPVETowerTheLight.GetConfigByid(id);

        if (configNPC != null)

        {

            npcData = configNPC.GetNPCData();

            SetNPCData();

            SetRewardData(id);

            // Must run before SetAbilityData, which decides from countPlayTowerLevel whether
            // abilities are revealed.
            GetCountPlayTowerLevel();

            SetAbilityData();

        }

        if (id > SGConfigManager.configPVETowerTheLight.Records.Count - 1)

        {

            Go_GroupPlay.SetActive(false);

            Go_Group_Max_LV.SetActive(true);

        }

        else

        {

            Go_GroupPlay.SetActive(true);

            Go_Group_Max_LV.SetActive(false);

        }

    }



    /// <summary>
    /// Asks the profile model manager to show the NPC's character, handing the spawned object to
    /// rotateModel when the callback fires, then writes the 1-based level label: npcId 0 shows 1.
    /// </summary>
    public void SetNPCData()

    {

        if (npcData == null) return;



        if (UserProfileModelManager.instance != null)

        {

            UserProfileModelManager.instance.ShowUserProfileModel(npcData.characterNPC.id, (GameObject res) =>

            {

                rotateModel.character = res;

            });

        }

        lbTowerLevel.text = ScriptLocalization.UI_TOWER_LEVEL + " " + (npcId + 1);

    }



    /// <summary>
    /// Rebuilds the ability row. Until Start has been pressed on this level (countPlayTowerLevel 0)
    /// it shows four card backs; afterwards one icon with its level per ability found in ListSkill,
    /// then card backs up to four slots. With no ability list the row stays empty.
    /// </summary>
    public void SetAbilityData()

    {

        if (npcData == null) return;



        if (ListSkill.Count == 0)

        {

            GetAllSkillData();

        }

        AbilityNPC[] listAbility = npcData.listAbilityNPC;

        SGGameObjectUtils.ClearAllChild(abilityContent.gameObject);



        if (countPlayTowerLevel > 0)

        {

            if (listAbility != null)

            {

                int count = 0;

                for (int i = 0; i < listAbility.Length; i++)

                {

                    if (ListSkill.ContainsKey(listAbility[i].id))

                    {

                        AddItemAbilityToListAbility(SGResourceManager.GetAbilityIcon(ListSkill[listAbility[i].id].iconName), listAbility[i].level);

                    }

                    // count rises for every ability, found or not, so an unknown id gets neither
                    // an icon nor a card back: with abilities 3 and 9 where only 3 is known, the
                    // row holds one icon and two backs. More than four abilities add no backs.
                    count++;

                }

                for (int i = count; i < 4; i++)

                {

                    AddItemAbilityToListAbility(SGResourceManager.GetCommonIcon("sp_back_card"));

                }

            }

        }

        else

        {

            for (int i = 0; i < 4; i++)

            {

                AddItemAbilityToListAbility(SGResourceManager.GetCommonIcon("sp_back_card"));

            }

        }

    }



    /// <summary>
    /// Spawns one ability slot under abilityContent; a level of 0 or below, the default used for
    /// card backs, leaves the level label blank.
    /// </summary>
    void AddItemAbilityToListAbility(Sprite icon, int level = 0)

    {

        GameObject itemObject = SGGameObjectUtils.LoadGameObject(abilityContent, itemAbilityPrefab);

        ItemAbilityPVE itemAbilityPVE = itemObject.GetComponent<ItemAbilityPVE>();

        if (itemAbilityPVE != null)

        {

            itemAbilityPVE.imgIcon.sprite = icon;

            if (level > 0)

            {

                itemAbilityPVE.lbLevel.text = ScriptLocalization.UI_LEVEL + " " + level;

            }

            else

            {

                itemAbilityPVE.lbLevel.text = string.Empty;

            }

            itemAbilityPVE.gameObject.SetActive(true);

        }

    }



    /// <summary>
    /// An id past the last reward record only clears the list. Otherwise the list is cleared and
    /// one entry is added per reward amount above zero, in a fixed order: gold, gem, material, then
    /// silver, gold, platinum and crystal chests, the four chests sharing one background. A missing
    /// record leaves the list empty.
    /// </summary>
    public void SetRewardData(int id)

    {

        if (id > SGConfigManager.configPVEReward.Records.Count - 1)

        {

            SGGameObjectUtils.ClearAllChild(rewardContent.gameObject);

            return;

        }

        ConfigPVERewardRecord rewardConfig = SGConfigManager.configPVEReward.GetConfigById(id);

        SGGameObjectUtils.ClearAllChild(rewardContent.gameObject);

        if (rewardConfig != null)

        {

            if (rewardConfig.goldReward > 0)
            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_gold"), rewardConfig.goldReward, SGResourceManager.GetCommonIcon("gold_bgd"));
            }

            if (rewardConfig.gemReward > 0)
            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_gem"), rewardConfig.gemReward, SGResourceManager.GetCommonIcon("gem_bgd"));
            }

            if (rewardConfig.material1Reward > 0)
            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_material1"), rewardConfig.material1Reward, SGResourceManager.GetCommonIcon("material1_bgd"));
            }

            if (rewardConfig.silverChestReward > 0)

            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_chest_silver"), rewardConfig.silverChestReward, SGResourceManager.GetCommonIcon("chest_bgd"));
            }

            if (rewardConfig.goldChestReward > 0)

            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_chest_gold"), rewardConfig.goldChestReward, SGResourceManager.GetCommonIcon("chest_bgd"));
            }

            if (rewardConfig.plantiumChestReward > 0)

            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_chest_platinum"), rewardConfig.plantiumChestReward, SGResourceManager.GetCommonIcon("chest_bgd"));
            }

            if (rewardConfig.crystalChestReward > 0)

            {

                AddItemToListReward(SGResourceManager.GetCommonIcon("sp_chest_crystal"), rewardConfig.crystalChestReward, SGResourceManager.GetCommonIcon("chest_bgd"));
            }

        }

    }



    /// <summary>
    /// Spawns one reward entry under rewardContent and labels its amount with a leading x, so 250
    /// reads x250.
    /// </summary>
    void AddItemToListReward(Sprite icon, int amount, Sprite imgBG)

    {

        GameObject itemObject = SGGameObjectUtils.LoadGameObject(rewardContent, itemPrefab);

        ItemRewardPVE itemRewardPVE = itemObject.GetComponent<ItemRewardPVE>();

        if (itemRewardPVE != null)

        {

            itemRewardPVE.imgIcon.sprite = icon;

            itemRewardPVE.lbAmount.text = "x" + amount;

            itemRewardPVE.imgBG.sprite = imgBG;

            itemRewardPVE.gameObject.SetActive(true);

        }

    }



    /// <summary>
    /// Below GameConst.MIN_LEVEL_PVE the start is refused with a message and no request is sent.
    /// </summary>
    public void OpenBattlePVE()
    {
        if (SGPlayersManager.PlayerMe.Level < GameConst.MIN_LEVEL_PVE)
        {
            UIManager.ShowMessage("Minimum Level Require is Level: " + GameConst.MIN_LEVEL_PVE);
            return;
        }

        SendRequestPVEMatch();

    }



    /// <summary>
    /// Shows the loading overlay and requests a PVE match; every reply path hides it again. On
    /// success the tower key count is lowered locally, the NPC is reloaded for the server's level,
    /// and a new Challenger is built from npcData before the battle scene loads in VS_PVE mode as a
    /// normal match.
    /// </summary>
    void SendRequestPVEMatch()
    {

        UIManager.ShowLoading();

        ManualSingletonMono<SGUNet>.Instance.Request<PVEMatchResponse>(new PVEMatchRequest(), (PVEMatchResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) =>

        {

            // A timed-out request only hides the loading overlay.
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed)

            {

                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)

                {

                    SGPlayersManager.PlayerMe.Property.TowerKey--;

                    // Makes npcId and npcData, used below, match the level the server returned; if
                    // it is the one already shown, GetNPCDataByID returns at once.
                    GetNPCDataByID(res.towerLevel);

                    SGPlayersManager.Challenger = new PlayerModel();

                    // Every tenth level is a boss: npcId 0, 10 and 20 give Boss Guardian 1, 11 and
                    // 21, while npcId 5 gives Guardian 6.
                    if (npcId % 10 == 0)
                    {
                        SGPlayersManager.Challenger.Nickname = "Boss Guardian " + (npcId + 1);
                    }
                    else
                    {
                        SGPlayersManager.Challenger.Nickname = "Guardian " + (npcId + 1);
                    }

                    SGPlayersManager.Challenger.Level = (npcId + 1);

                    SGPlayersManager.Challenger.RankPoint = 0;

                    SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();

                    SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();

                    if (npcData.characterNPC != null)

                    {

                        GeneralItemEquipped itemEquipped = new GeneralItemEquipped();

                        itemEquipped.id = npcData.characterNPC.id;

                        itemEquipped.level = npcData.characterNPC.level;

                        itemEquipped.itemClass = "Character";

                        itemEquipped.idChar = npcData.characterNPC.id;

                        SGPlayersManager.Challenger.CharacterEquipped.Add(itemEquipped);

                    }

                    if (npcData.listAbilityNPC != null)

                    {

                        for (int i = 0; i < npcData.listAbilityNPC.Length; i++)

                        {

                            GeneralItemEquipped itemEquipped = new GeneralItemEquipped();

                            itemEquipped.id = npcData.listAbilityNPC[i].id;

                            itemEquipped.level = npcData.listAbilityNPC[i].level;

                            itemEquipped.itemClass = "Ability";

                            if (npcData.characterNPC != null)

                            {

                                itemEquipped.idChar = npcData.characterNPC.id;

                            }

                            SGPlayersManager.Challenger.AbilityEquipped.Add(itemEquipped);

                        }

                    }



                    // The weapon is classed Weapon; helmet, armor, gloves and boots are all
                    // classed Equipment, each carrying its bonus attributes as customData.
                    if (npcData.weaponNPC != null)

                    {

                        SGPlayersManager.Challenger.ItemsEquipped.Add(GetGeneralItemEquipped(npcData.weaponNPC, "Weapon"));

                    }



                    if (npcData.helmetNPC != null)

                    {

                        SGPlayersManager.Challenger.ItemsEquipped.Add(GetGeneralItemEquipped(npcData.helmetNPC, "Equipment"));

                    }



                    if (npcData.armorNPC != null)



                    {

                        SGPlayersManager.Challenger.ItemsEquipped.Add(GetGeneralItemEquipped(npcData.armorNPC, "Equipment"));

                    }



                    if (npcData.glovesNPC != null)

                    {

                        SGPlayersManager.Challenger.ItemsEquipped.Add(GetGeneralItemEquipped(npcData.glovesNPC, "Equipment"));

                    }



                    if (npcData.bootsNPC != null)

                    {

                        SGPlayersManager.Challenger.ItemsEquipped.Add(GetGeneralItemEquipped(npcData.bootsNPC, "Equipment"));

                    }



                    Singleton<GameModeManager>.Instance.gameMode = GameMode.VS_PVE;

                    Debug.Log("Da Chay: " + Singleton<GameModeManager>.Instance.gameMode.ToString());

                    Singleton<MatchTypeManager>.Instance.matchType = MatchType.NormalMatch;

                    SGSceneManager.LoadLevel("scene_battle_floatingisland");

                    UIManager.HideLoading();

                }

                else

                {

                    ServerErrorHandler.HandleError(res.ErrorCode);

                    UIManager.HideLoading();

                }

            }
            else
            {
                UIManager.HideLoading();
            }

        }, 30);

    }



    /// <summary>
    /// Collects, by reflection over the object's public fields, each field whose name contains the
    /// lowercase text bonus and whose value is not zero, keyed by field name with the value as
    /// text: bonusDamage of 0.5 gives bonusDamage and 0.5, while a zero is left out. Every matching
    /// field must hold a float, since the (float) unboxing throws for any other type.
    /// </summary>
    public Dictionary<string, string> GetBonusAttributes(System.Object obj)

    {

        Dictionary<string, string> dicBonus = new Dictionary<string, string>();

        Type type = obj.GetType();

        FieldInfo[] fields = type.GetFields();



        foreach (var prop in fields)

        {

            if (!prop.IsPrivate && !prop.IsNotSerialized && prop.Name.Contains("bonus") && (float)prop.GetValue(obj) != 0)

            {

                dicBonus.Add(prop.Name, prop.GetValue(obj).ToString());

            }

        }

        return dicBonus;

    }

    /// <summary>
    /// Turns one NPC item into an equipped entry; it reads npcData for the character id, so an NPC
    /// must already be loaded.
    /// </summary>
    public GeneralItemEquipped GetGeneralItemEquipped(ItemNPC itemNPC, string itemClass)

    {

        GeneralItemEquipped itemEquipped = new GeneralItemEquipped();

        itemEquipped.id = itemNPC.id;

        itemEquipped.level = itemNPC.level;

        itemEquipped.itemClass = itemClass;

        if (npcData.characterNPC != null)

        {

            itemEquipped.idChar = npcData.characterNPC.id;

        }

        itemEquipped.customData = GetBonusAttributes(itemNPC.bonusAttribute);

        return itemEquipped;

    }



    /// <summary>
    /// Reads the stored counter and level, keeping the fields' current values when a key is absent,
    /// then zeroes the counter when the stored level is below npcId, so a newly reached level hides
    /// its abilities again. Example: stored level 4 with count 3, now on npcId 5, gives count 0.
    /// </summary>
    public void GetCountPlayTowerLevel()

    {

        if (PlayerPrefs.HasKey(COUNT_PLAY_TOWER_LEVEL))

        {

            countPlayTowerLevel = PlayerPrefs.GetInt(COUNT_PLAY_TOWER_LEVEL);

        }

        if (PlayerPrefs.HasKey(LASTEST_TOWER_LEVEL))

        {

            lastestTowerLevel = PlayerPrefs.GetInt(LASTEST_TOWER_LEVEL);

        }



        if (lastestTowerLevel < npcId)

        {

            countPlayTowerLevel = 0;

        }

    }



    /// <summary>
    /// Adds one press and records the current level; OnClickButtonStart calls it before
    /// OpenBattlePVE's level check, so a refused start still counts.
    /// </summary>
    public void SaveCountPlayTowerLevel()

    {

        countPlayTowerLevel++;

        lastestTowerLevel = npcId;

        PlayerPrefs.SetInt(COUNT_PLAY_TOWER_LEVEL, countPlayTowerLevel);

        PlayerPrefs.SetInt(LASTEST_TOWER_LEVEL, lastestTowerLevel);

    }



    /// <summary>
    /// Loads every skill prefab, sets its default stats and indexes it by id. Any exception, such
    /// as a duplicate id in Dictionary.Add, is logged and ends the loop with ListSkill partly
    /// filled; SetAbilityData reloads only while ListSkill is empty, so a partial load is not
    /// retried.
    /// </summary>
    void GetAllSkillData()

    {

        try

        {

            DefaultSkill = SGResourceManager.GetAllSkillsPrefab();

            if (DefaultSkill != null && DefaultSkill.Length > 0)

            {

                for (int i = 0; i < DefaultSkill.Length; i++)

                {

                    DefaultSkill[i].LoadStatDefault();

                    ListSkill.Add(DefaultSkill[i].id, DefaultSkill[i]);

                }

            }

        }

        catch

        {

            Debug.LogError("No Load Ability default in AbitilyUI");

        }

    }



    /// <summary>
    /// Shows the countdown as two-digit minutes and seconds on both labels: 125 seconds gives
    /// 02:05, and minutes are not capped, so 3725 gives 62:05. With tower keys at or above the
    /// recharge maximum both show --:-- instead.
    /// </summary>
    public void OnChangeTimeRechargeTK(int timeRecharge)

    {

        if (SGPlayersManager.PlayerMe.Property.TowerKey < SGPlayersManager.PlayerMe.pveInfo.rechargeMaxTK)

        {

            string min = timeRecharge / 60 < 10 ? "0" + timeRecharge / 60 : timeRecharge / 60 + "";

            string sec = timeRecharge % 60 < 10 ? "0" + timeRecharge % 60 : timeRecharge % 60 + "";

            lbTimeRecharge.text = string.Format("{0}:{1}", min, sec);

            lbTimeRechargeBuyTK.text = string.Format("{0}:{1}", min, sec);

        }

        else

        {

            lbTimeRecharge.text = "--:--";

            lbTimeRechargeBuyTK.text = "--:--";

        }

    }



    /// <summary>
    /// Only positive times are written; zero or less leaves the last text in place.
    /// </summary>
    public void OnTimeUnlitedTKChanged(int timeRemaining)

    {

        if (lbTimeUnlimitRemaining == null)

        {

            return;

        }

        if (timeRemaining > 0)

        {

            lbTimeUnlimitRemaining.text = "" + Utils.GetStringTimeByTotalSeconds(timeRemaining);

        }

    }



    #region Event Button

    public void OnClickButtonBack()

    {

        SfxController.Sound.BtnCancel();

        MainMenuUI.instance.ChangeUI(MenuUI.Battle);

    }



    public void OnClickButtonStart()

    {

        SfxController.Sound.MenuBattleBtnTap();

        CustomMainMenuUI.lastestMainMenuUI = LastestMainMenuUI.PVE_UI;

        SaveCountPlayTowerLevel();

        OpenBattlePVE();

    }



    public void OnClickTowerKey()

    {

        SfxController.Sound.MenuBtnTap();

    }



    public void OnClickNPCInfo()

    {

        SfxController.Sound.MenuBtnTap();

    }



    public void OnClickShowPopupBuyTowerKey()

    {

        SfxController.Sound.MenuBtnTap();

        if (!popupBuyTowerKey.activeInHierarchy)

        {

            popupBuyTowerKey.SetActive(true);

        }

    }



    public void OnClickShowPopupPVELeaderboard()

    {

        SfxController.Sound.MenuBtnTap();

        popupPVELeaderboard.SetActive(true);

    }



    public void OnClickShowPopupTimeRecharge()

    {

        SfxController.Sound.MenuBtnTap();

        // Toggles the recharge popup, while the other popups here are only opened.
        popupTimeRecharge.SetActive(!popupTimeRecharge.activeInHierarchy);

    }



    public void OnClickShowPopupMatchReplay()

    {

        SfxController.Sound.MenuBtnTap();

        popupPVEMatchReplay.SetActive(true);

    }

    #endregion

}
