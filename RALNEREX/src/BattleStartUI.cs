/*
 * Runs the pre-battle versus screen. On Awake it reads the match type, fills the player and enemy
 * panels, and rebuilds both scene characters' models, skills, weapon and equipment, using either
 * live player data or a stored replay log. It then either shows the Start and Replace Opponent
 * buttons or starts a once-a-second countdown. Both paths end in StartBattle, which moves the
 * characters to their start anchors, enables the main camera, hands control to GameController and
 * hides this UI. Replacing the opponent overwrites SGPlayersManager.Challenger from a server reply
 * and rebuilds only the enemy side.
 */
using DG.Tweening;
using I2.Loc;
using PlayFab.ClientModels;
using PlayFab.Json;
using RALNEREX.UnityNetwork;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BattleStartUI : MonoBehaviour
{
    public Text lbMapName;
    public GameObject canvas;
    public GameObject vsAnim;
    /// <summary>
    /// Template cloned into a skill container once for each equipped ability that resolves to a
    /// skill.
    /// </summary>
    public SlotSkillComp skillPrefab;
    public GameObject playerSkillContain;
    public GameObject enemySkillContain;
    public GameObject btnStartBattle;
    public GameObject btnReplaceOpponent;
    public Text playerNickname, playerLevel, playerClanName, playerRankPoint, playerPowerRating;
    public Text enemyNickname, enemyLevel, enemyClanName, enemyRankPoint, enemyPowerRating;
    /// <summary>
    /// lbGoldPriceReplace shows the gold cost of the next opponent replacement and is rewritten
    /// after each successful replace.
    /// </summary>
    public Text lbCountdown, lbGoldPriceReplace;
    public Image iconRankPlayer, iconClanPlayer;
    public Image iconRankEnemy, iconClanEnemy;
    /// <summary>
    /// Start anchors read by StartBattle; their local position and rotation are copied onto the two
    /// characters.
    /// </summary>
    public Transform playerInitPos, enemyInitPos;
    /// <summary>
    /// Seconds left before the battle starts, shown in lbCountdown. InvokeCountdown lowers it once
    /// per second and fires the VS animation and ready phase only on the call where it reads 4, so
    /// a serialized value below 4 never triggers them.
    /// </summary>
    [SerializeField] private int curTimeCountdown = 5;

    private void Awake()
    {
        // If neither map flag is set, the label keeps the text authored in the scene.
        if (SceneName.IsBattleFloatingIsland)
            lbMapName.text = ScriptLocalization.MAP_FLOATING_ISLAND;
        else if (SceneName.IsBattleGroundOnFire)
            lbMapName.text = ScriptLocalization.MAP_GROUND_ON_FIRE;

        // Keeps the device screen from sleeping for the whole battle scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        MusicController.Music.BGFloatingIsland();

        Debug.Log(MatchTypeManager.Instance.matchType.ToString());
        Debug.Log(GameModeManager.Instance.gameMode.ToString());
        Debug.Log(GameModeManager.battleType.ToString());

        // Normal matches read live data from SGPlayersManager; replays read the stored battle log
        // instead.
        if (MatchTypeManager.Instance.matchType == MatchType.NormalMatch)
        {
            // Player is loaded before enemy; each finds its scene character by tag and rebuilds
            // it.
            LoadPlayer();
            LoadEnemy();

            // The tutorial hides both buttons and always auto-starts through the countdown.
            if (TutorialController.instance.isTutorial)
            {
                btnStartBattle.SetActive(false);
                btnReplaceOpponent.SetActive(false);
                lbCountdown.text = curTimeCountdown.ToString();
                InvokeRepeating("InvokeCountdown", 1f, 1f);
            }
            else
            {
                // Both buttons appear only in a normal-type, non-PvE battle without autoNext; in
                // that case the player starts or rerolls by hand and no countdown runs.
                btnStartBattle.SetActive(GameModeManager.Instance.gameMode != GameMode.VS_PVE && GameModeManager.battleType == BattleType.NORMAL && !GameModeManager.autoNext);
                btnReplaceOpponent.SetActive(GameModeManager.Instance.gameMode != GameMode.VS_PVE && GameModeManager.battleType == BattleType.NORMAL && !GameModeManager.autoNext);

                // PvE, rematch, revenge and autoNext battles begin by themselves after the
                // countdown, and a match-start analytics event is sent.
                if (GameModeManager.Instance.gameMode == GameMode.VS_PVE || GameModeManager.battleType == BattleType.REMATCH || GameModeManager.battleType == BattleType.REVENGE || GameModeManager.autoNext)
                {
                    lbCountdown.text = curTimeCountdown.ToString();
                    InvokeRepeating("InvokeCountdown", 1f, 1f);
                    ADAnalytic.MatchStart(GameModeManager.Instance.gameMode, SGPlayersManager.PlayerMe);
                }
            }
        }
        else if (MatchTypeManager.Instance.IsReplayMatch)
        {
            // Attack logs put the log owner on the player side; defense logs swap the two, so the
            // challenger is shown on the player side.
            if (MatchTypeManager.Instance.matchType == MatchType.ReplayMatch_AttackLog)
            {
                LoadPlayerReplay(MatchTypeManager.Instance.replayDetails.playerInfo);
                LoadEnemyReplay(MatchTypeManager.Instance.replayDetails.challengerInfo);
            }
            else if (MatchTypeManager.Instance.matchType == MatchType.ReplayMatch_DefenseLog)
            {
                LoadPlayerReplay(MatchTypeManager.Instance.replayDetails.challengerInfo);
                LoadEnemyReplay(MatchTypeManager.Instance.replayDetails.playerInfo);
            }

            // Replays never offer the buttons and always auto-start.
            btnStartBattle.SetActive(false);
            btnReplaceOpponent.SetActive(false);
            lbCountdown.text = curTimeCountdown.ToString();
            InvokeRepeating("InvokeCountdown", 1f, 1f);
            Debug.Log("Replay nek");
        }
    }

    /// <summary>
    /// Fills the player panel from SGPlayersManager.PlayerMe and rebuilds the object tagged Player;
    /// if no such object exists it only logs an error.
    /// </summary>
    void LoadPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            BaseCharacter playerCharacter = player.GetComponent<BaseCharacter>();

            playerCharacter.nickName = SGPlayersManager.PlayerMe.Nickname;
            playerCharacter.InitDefaultModel();

            playerNickname.text = SGPlayersManager.PlayerMe.Nickname;
            playerLevel.text = SGPlayersManager.PlayerMe.Level.ToString();
            // The clan name comes from the member info only when the player has joined a clan;
            // otherwise it is blanked.
            playerClanName.text = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty;
            playerRankPoint.text = SGPlayersManager.PlayerMe.RankPoint.ToString();
            iconRankPlayer.sprite = SGResourceManager.LoadIconRankMini(SGPlayersManager.PlayerMe.Rank);
            iconClanPlayer.gameObject.SetActive(SGPlayersManager.PlayerMe.joinedClan);

            // The clan icon is shown whenever the player has joined a clan, but its sprite is
            // swapped only when the clan info is loaded; otherwise the image keeps its current
            // sprite.
            if (SGPlayersManager.PlayerMe.joinedClan && ADDataManager.myClanInfo != null)
            {
                iconClanPlayer.sprite = SGResourceManager.LoadIconClan(ADDataManager.myClanInfo.lg);
            }

            InitItemEquipped(playerCharacter, SGPlayersManager.PlayerMe, playerSkillContain);

            // Read after InitItemEquipped, which ends with InitCharacterStats, so the rating is
            // taken once the equipment has been applied.
            playerPowerRating.text = ScriptLocalization.UI_POWER_RATING + ": " + playerCharacter.totalAttr.powerRating;

            // Manual 1v1 mode lets the player cast skills by hand and sets GameController's
            // botWithAI flag.
            if (GameModeManager.Instance.gameMode == GameMode.VS_1_1_MANUAL)
            {
                player.GetComponent<PlayerController>().isCastingManual = true;
                GameController.Instance.botWithAI = true;
            }
        }
        else
        {
            Debug.LogError("Player Not Found");
        }
    }

    /// <summary>
    /// Mirror of LoadPlayer for SGPlayersManager.Challenger and the object tagged Enemy. It runs
    /// again after each opponent replacement to rebuild the enemy side.
    /// </summary>
    void LoadEnemy()
    {
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        if (enemy != null)
        {
            BaseCharacter enemyCharacter = enemy.GetComponent<BaseCharacter>();

            enemyCharacter.nickName = SGPlayersManager.Challenger.Nickname;
            enemyCharacter.InitDefaultModel();

            enemyNickname.text = SGPlayersManager.Challenger.Nickname;
            enemyLevel.text = SGPlayersManager.Challenger.Level.ToString();
            enemyClanName.text = SGPlayersManager.Challenger.clanName;
            enemyRankPoint.text = SGPlayersManager.Challenger.RankPoint.ToString();
            iconRankEnemy.sprite = SGResourceManager.LoadIconRankMini(SGPlayersManager.Challenger.Rank);
            // Visibility depends on the clan name, but the sprite is replaced only when iconClan
            // is not -1. A clan name paired with iconClan -1 shows the image with its previous
            // sprite.
            iconClanEnemy.gameObject.SetActive(!string.IsNullOrEmpty(SGPlayersManager.Challenger.clanName));

            if (SGPlayersManager.Challenger.iconClan != -1)
            {
                iconClanEnemy.sprite = SGResourceManager.LoadIconClan(SGPlayersManager.Challenger.iconClan);
            }

            InitItemEquipped(enemyCharacter, SGPlayersManager.Challenger, enemySkillContain);

            enemyPowerRating.text = ScriptLocalization.UI_POWER_RATING + ": " + enemyCharacter.totalAttr.powerRating;
        }
        else
        {
            Debug.LogError("Enemy Not Found");
        }
    }

    /// <summary>
    /// Replay version of the player panel, fed from one battle log entry; the power rating label is
    /// hidden instead of filled.
    /// </summary>
    void LoadPlayerReplay(PFBattleLogInfo info)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            BaseCharacter playerCharacter = player.GetComponent<BaseCharacter>();

            playerCharacter.nickName = info.nn;
            playerCharacter.InitDefaultModel();

            playerNickname.text = info.nn;
            playerLevel.text = info.lv.ToString();
            playerClanName.text = info.cl;
            playerRankPoint.text = info.rp.ToString();
            iconRankPlayer.sprite = SGResourceManager.LoadIconRankMini(info.lr);
            iconClanPlayer.gameObject.SetActive(!string.IsNullOrEmpty(info.cl));

            // The clan icon sprite is set only when the log carries a clan name.
            if (!string.IsNullOrEmpty(info.cl))
            {
                iconClanPlayer.sprite = SGResourceManager.LoadIconClan(info.lg);
            }

            InitItemEquippedReplay(playerCharacter, info, playerSkillContain);

            playerPowerRating.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Player Not Found");
        }
    }

    /// <summary>
    /// Same as LoadPlayerReplay, but for the enemy side and the object tagged Enemy.
    /// </summary>
    void LoadEnemyReplay(PFBattleLogInfo info)
    {
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
        if (enemy != null)
        {
            BaseCharacter enemyCharacter = enemy.GetComponent<BaseCharacter>();

            enemyCharacter.nickName = info.nn;
            enemyCharacter.InitDefaultModel();

            enemyNickname.text = info.nn;
            enemyLevel.text = info.lv.ToString();
            enemyClanName.text = info.cl;
            enemyRankPoint.text = info.rp.ToString();
            iconRankEnemy.sprite = SGResourceManager.LoadIconRankMini(info.lr);
            iconClanEnemy.gameObject.SetActive(!string.IsNullOrEmpty(info.cl));

            if (!string.IsNullOrEmpty(info.cl))
            {
                iconClanEnemy.sprite = SGResourceManager.LoadIconClan(info.lg);
            }

            InitItemEquippedReplay(enemyCharacter, info, enemySkillContain);

            enemyPowerRating.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Enemy Not Found");
        }
    }

    /// <summary>
    /// Called every second by InvokeRepeating. With the default 5, the calls go 5→4, 4→3 (VS
    /// animation and ready phase fire here, about two seconds after Awake), 3→2, 2→1, then 1→0,
    /// which starts the battle about five seconds after Awake.
    /// </summary>
    void InvokeCountdown()
    {
        if (curTimeCountdown == 4)
        {
            PlaySpineAnim(canvas, vsAnim);

            // Both characters enter the ready phase together, at the same moment the VS animation
            // appears.
            GameController.Instance.player.GetComponent<BaseCharacter>().IsReadyPhase = true;
            GameController.Instance.enemy.GetComponent<BaseCharacter>().IsReadyPhase = true;
        }

        curTimeCountdown--;

        if (curTimeCountdown <= 0)
        {
            StartBattle();
            // Returning here skips writing 0 to the label; StartBattle hides this UI anyway.
            return;
        }

        lbCountdown.text = curTimeCountdown.ToString();
    }

    /// <summary>
    /// Start button handler; it goes straight to StartBattle without any countdown.
    /// </summary>
    public void OnClickedStartBattle()
    {
        SfxController.Sound.MenuBattleBtnTap();
        StartBattle();
    }

    /// <summary>
    /// Asks the server for a different opponent for the current game mode and map, behind a loading
    /// overlay.
    /// </summary>
    public void OnClickedReplaceOpponent()
    {
        SfxController.Sound.MenuBtnTap();
        UIManager.ShowLoading();
        SGUNet.Instance.Request<ReplaceOpponentResponse>(new ReplaceOpponentRequest(GameModeManager.Instance.gameMode, GameModeManager.Instance.map), (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                {
                    // The previous challenger object is replaced by a new PlayerModel filled from
                    // the reply.
                    SGPlayersManager.Challenger = new PlayerModel();
                    SGPlayersManager.Challenger.Nickname = res.displayName;
                    SGPlayersManager.Challenger.Level = res.level;
                    SGPlayersManager.Challenger.Rank = res.rank;
                    SGPlayersManager.Challenger.RankPoint = res.rankingPoint;
                    SGPlayersManager.Challenger.clanName = res.clanName;
                    SGPlayersManager.Challenger.iconClan = res.badgeId;
                    SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();
                    SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();
                    // Items are sorted by itemClass into weapon/equipment, ability and character
                    // lists; any other class is dropped.
                    for (int i = 0; i < res.listItemIds.Count; i++)
                    {
                        GeneralItemEquipped item = res.listItemIds[i];
                        if (item.itemClass.Equals("Weapon") || item.itemClass.Equals("Equipment"))
                            SGPlayersManager.Challenger.ItemsEquipped.Add(item);
                        else if (item.itemClass.Equals("Ability"))
                            SGPlayersManager.Challenger.AbilityEquipped.Add(item);
                        else if (item.itemClass.Equals("Character"))
                            SGPlayersManager.Challenger.CharacterEquipped.Add(item);
                    }
                    // Rebuilds the enemy panel, model, skills and gear from the new challenger.
                    LoadEnemy();
                    // The price scales with the index returned by the server: with goldReplace 100
                    // and idxGoldPrice 2, the label reads 300.
                    lbGoldPriceReplace.text = SGConfigManager.configMatchmake.record.goldReplace * (res.idxGoldPrice + 1) + string.Empty;
                }
                else if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.AccountNotFound)
                {
                    // A missing account sends a new replace request, and this repeats until
                    // another code comes back.
                    OnClickedReplaceOpponent();
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                // On timeout the overlay is removed and a timeout message is shown; other request
                // states are not handled here.
                UIManager.HideLoading();
                UIManager.ShowMessage(ScriptLocalization.UI_ERROR_REQUEST_TIME_OUT);
            }
        }, 5f, 0f);
    }

    /// <summary>
    /// Shared end of both the countdown and the Start button. It moves the characters to their
    /// anchors, enables the cameras, then has GameController prepare a live battle or a replay
    /// depending on the match type.
    /// </summary>
    void StartBattle()
    {
        GameController.Instance.player.transform.position = playerInitPos.localPosition;
        GameController.Instance.player.transform.rotation = playerInitPos.localRotation;
        GameController.Instance.enemy.transform.position = enemyInitPos.localPosition;
        GameController.Instance.enemy.transform.rotation = enemyInitPos.localRotation;
        GameController.MainCam.enabled = true;
        GameController.MainCamCtrl.enabled = true;

        if (MatchTypeManager.Instance.matchType == MatchType.NormalMatch)
        {
            GameController.Instance.ReadyBattle();
        }
        else if (MatchTypeManager.Instance.IsReplayMatch)
        {
            GameController.Instance.ReadyReplay();
        }

        // Stops any repeating InvokeCountdown before the UI is hidden.
        CancelInvoke();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones the anim template under parent and copies the template's local position and scale
    /// onto the clone, since SetParent keeps the clone's world transform by default. The clone is
    /// activated even if the template is inactive; a null anim does nothing.
    /// </summary>
    public void PlaySpineAnim(GameObject parent, GameObject anim)
    {
        if (anim != null)
        {
            GameObject obj = Instantiate(anim);
            obj.transform.SetParent(parent.transform);
            obj.transform.localPosition = anim.transform.localPosition;
            obj.transform.localScale = anim.transform.localScale;
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Adds one slot under skillContain from skillPrefab and copies the skill's icon, cooldown
    /// icon, id and target type into it.
    /// </summary>
    void InstantiateSkillSlot(GameObject skillContain, BaseSkill skill)
    {
        GameObject obj = SGGameObjectUtils.LoadGameObject(skillContain.transform, skillPrefab.gameObject, true);
        SlotSkillComp skillSlot = obj.GetComponent<SlotSkillComp>();
        skillSlot.icon.sprite = skill.GetSpriteIcon;
        skillSlot.imgCooldown.sprite = skill.GetCooldownIcon;
        skillSlot.id = skill.id;
        skillSlot.targetType = skill.targetType;
        obj.SetActive(true);
    }

    /// <summary>
    /// Replay loadout: swaps the model when the log's character id differs, then adds a slot and a
    /// starting-skill clone for each logged ability it finds. It equips only the weapon; other
    /// logged items are not applied here.
    /// </summary>
    void InitItemEquippedReplay(BaseCharacter character, PFBattleLogInfo info, GameObject skillContain)
    {
        if (character.characterId != info.cId)
        {
            GameObject charPrefab = SGResourceManager.LoadCharacterPrefabByID(info.cId);
            charPrefab.transform.SetParent(character.transform);
            character.ChangeCharacterModel(charPrefab.GetComponent<CharacterTransform>());
        }

        // Hides slots left from an earlier load before the new ones are added.
        SGGameObjectUtils.SetActiveAllChild(skillContain, false);

        for (int i = 0; i < info.skl.Count; i++)
        {
            BaseSkill skill = SGResourceManager.GetAbilityByID(info.skl[i].id);
            // Ability ids with no matching skill are skipped and get no slot.
            if (skill != null)
            {
                InstantiateSkillSlot(skillContain, skill);
                GameObject skillClone = SGGameObjectUtils.LoadGameObject(skill.gameObject, true);
                skillClone.GetComponent<BaseSkill>().level = info.skl[i].lvl;
                character.Controller.startingSkills.Add(skillClone);
            }
        }

        if (info.item != null)
        {
            int weaponId = 0;
            // If several logged items are weapons, the last one in the list wins.
            for (int i = 0; i < info.item.Count; i++)
            {
                EquipmentType equipmentType = ADSharedUtils.GetEquipmentTypeById(info.item[i].id);
                if (equipmentType == EquipmentType.Weapon)
                    weaponId = info.item[i].id;
            }

            // The weapon is set up only when the config has a record for the chosen id.
            ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(weaponId);
            if (weapon != null)
            {
                character.weaponType = (WeaponType)weapon.weaponType;
                character.InitWeapon(weaponId, 1, 1, 0, null);
            }
        }
    }

    /// <summary>
    /// Live loadout for PlayerMe or a challenger. It picks the character model and builds the
    /// starting skills, innate ability first and then equipped abilities. It then clears old gear,
    /// applies each weapon and equipment item with its level, star and bonus from customData, and
    /// finally rebuilds stats and animations.
    /// </summary>
    void InitItemEquipped(BaseCharacter character, PlayerModel playerModel, GameObject skillContain)
    {
        // With no equipped character, the default id is kept and items are matched against it.
        int charId = GameConst.DEFAULT_CHARACTER_ID;
        if (playerModel.CharacterEquipped.Count > 0)
        {
            // Only the first equipped character entry is used.
            GeneralItemEquipped itemChar = playerModel.CharacterEquipped[0];
            charId = itemChar.id;
            character.level = itemChar.level;
            if (character.characterId != itemChar.id)
            {
                GameObject charPrefab = SGResourceManager.LoadCharacterPrefabByID(itemChar.id);
                if (charPrefab != null)
                {
                    character.ChangeCharacterModel(charPrefab.GetComponent<CharacterTransform>());
                }
            }
            character.InitClass(itemChar.id);
        }

        // Starting skills are cleared before any are added, so rebuilding the same character twice
        // does not stack skills.
        character.Controller.ClearStartingSkills();

        // The innate ability is looked up for the character currently on the model, after any
        // swap; a config value of 0 skips it.
        ConfigCharacterRecord configCharacter = SGConfigManager.configCharacter.GetCharacterByID(character.characterId);
        if (configCharacter != null && configCharacter.innateAbility != 0)
        {
            // Ownership is checked against the inventory for PlayerMe, and against the
            // challenger's InnateAbility id list otherwise.
            if (playerModel.IsPlayerMe)
            {
                if (CheckHaveInnateAbilityPlayerMe(configCharacter.innateAbility))
                { //kiem tra xem co inatability ko?
                    AddInnateAbility(configCharacter.innateAbility, character);
                }
            }
            else
            {
                if (CheckHaveInnateAbilityChallenger(configCharacter.innateAbility))
                { //kiem tra xem co inatability ko?
                    AddInnateAbility(configCharacter.innateAbility, character);
                }
            }
        }

        SGGameObjectUtils.SetActiveAllChild(skillContain, false);

        // Abilities are filtered by the character id now on the model, while the items below are
        // filtered by charId.
        List<GeneralItemEquipped> abilityEquipped = playerModel.AbilityEquipped.FindAll(r => r.idChar == character.characterId);

        for (int i = 0; i < abilityEquipped.Count; i++)
        {
            BaseSkill skill = SGResourceManager.GetAbilityByID(abilityEquipped[i].id);
            if (skill != null)
            {
                InstantiateSkillSlot(skillContain, skill);
                GameObject skillClone = SGGameObjectUtils.LoadGameObject(skill.gameObject, true);
                skillClone.GetComponent<BaseSkill>().level = abilityEquipped[i].level;
                character.Controller.startingSkills.Add(skillClone);
            }
        }

        // Called after every starting skill, the innate one included, has been added.
        character.Controller.SetSkillSlots();

        // Gear of all five equipment types and any weapon is removed first, so the new loadout
        // replaces a previous one rather than adding to it.
        if (character.listEquipment.Count > 0)
        {
            character.RemoveEquipment(EquipmentType.Helmet);
            character.RemoveEquipment(EquipmentType.Armor);
            character.RemoveEquipment(EquipmentType.Boots);
            character.RemoveEquipment(EquipmentType.Gloves);
            character.RemoveEquipment(EquipmentType.Accessory);
        }

        if (character.weaponType != WeaponType.None)
        {
            character.RemoveWeapon();
            // Weapon fields are reset to no type, level 1, star 1 and an empty bonus.
            character.weaponType = WeaponType.None;
            character.weaponLevel = 1;
            character.weaponStar = 1;
            character.weaponBonusStat = new BonusAttribute();
        }

        List<GeneralItemEquipped> abilityEquipment = playerModel.ItemsEquipped.FindAll(r => r.idChar == charId);

        for (int i = 0; i < abilityEquipment.Count; i++)
        {
            GeneralItemEquipped item = abilityEquipment[i];
            if (item.itemClass.Equals("Weapon"))
            {
                ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(item.id);
                if (weapon != null)
                {
                    character.weaponType = (WeaponType)weapon.weaponType;
                    character.weaponEquippedId = item.id;
                    int level = 1;
                    int star = 1;
                    Dictionary<string, int> bonus = new Dictionary<string, int>();
                    // customData values are strings. item_level and item_star go through
                    // int.Parse, so a non-numeric value throws, while a missing key keeps 1.
                    if (item.customData != null)
                    {
                        if (item.customData.ContainsKey("item_level"))
                        {
                            level = int.Parse(item.customData["item_level"]);
                        }
                        if (item.customData.ContainsKey("item_star"))
                        {
                            star = int.Parse(item.customData["item_star"]);
                        }
                        if (item.customData.ContainsKey("item_bonus"))
                        {
                            bonus = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.customData["item_bonus"]);
                            int bonusAttributeLevel = 1;
                            // bonusAttrLevel uses TryParse; a value that fails to parse leaves the
                            // level at 0, not 1.
                            if (item.customData.ContainsKey("bonusAttrLevel"))
                            {
                                string bonusAttrLevelText = "1";
                                item.customData.TryGetValue("bonusAttrLevel", out bonusAttrLevelText);
                                int.TryParse(bonusAttrLevelText, out bonusAttributeLevel);
                            }
                            // Bonus stats are set only when item_bonus exists; otherwise
                            // weaponBonusStat is left as it was.
                            character.weaponBonusStat = ADSharedUtils.GetBonusAttributes(item.id, bonus, bonusAttributeLevel);
                        }
                    }
                    character.weaponLevel = level;
                    character.weaponStar = star;

                    // Called only after weaponType, weaponEquippedId, level, star and bonus have
                    // been stored on the character.
                    character.InitWeapon(-1, 1, 1, 0, null);
                }
                else
                {
                    Debug.LogErrorFormat("Weapon {0} Not Found", item.id);
                }
            }
            else if (item.itemClass.Equals("Equipment"))
            {
                int level = 1;
                int star = 1;
                Dictionary<string, int> bonus = new Dictionary<string, int>();
                if (item.customData != null)
                {
                    if (item.customData.ContainsKey("item_level"))
                    {
                        level = int.Parse(item.customData["item_level"]);
                    }
                    if (item.customData.ContainsKey("item_star"))
                    {
                        star = int.Parse(item.customData["item_star"]);
                    }
                    if (item.customData.ContainsKey("item_bonus"))
                    {
                        bonus = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.customData["item_bonus"]);
                        int bonusAttributeLevel = 1;
                        if (item.customData.ContainsKey("bonusAttrLevel"))
                        {
                            string bonusAttrLevelText = "1";
                            item.customData.TryGetValue("bonusAttrLevel", out bonusAttrLevelText);
                            int.TryParse(bonusAttrLevelText, out bonusAttributeLevel);
                        }
                        // Rarity is derived from the same bonus dictionary that supplies the bonus
                        // attributes; without item_bonus or customData, the item gets rarity 0 and
                        // no bonus.
                        character.InitEquipment(item.id, level, star, ADSharedUtils.GetRarityInBonusAttribute(bonus), ADSharedUtils.GetBonusAttributes(item.id, bonus, bonusAttributeLevel));
                    }
                    else
                    {
                        character.InitEquipment(item.id, level, star, 0, null);
                    }
                }
                else
                {
                    character.InitEquipment(item.id, level, star, 0, null);
                }
            }
            else
            {
                // Any other item class is logged and skipped.
                Debug.LogErrorFormat("ItemClass {0} Not Found", item.itemClass);
            }
        }

        // Stats and the animation set are rebuilt once, after every item has been applied.
        character.InitCharacterStats();
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
    }

    /// <summary>
    /// Clones the innate ability and adds it to the starting skills; an id with no matching skill
    /// adds nothing.
    /// </summary>
    void AddInnateAbility(int id, BaseCharacter baseCharacter)
    {
        BaseSkill skill = SGResourceManager.GetInnateAbilityByID(id);
        if (skill != null)
        {
            GameObject skillClone = SGGameObjectUtils.LoadGameObject(skill.gameObject, true);
            baseCharacter.Controller.startingSkills.Add(skillClone);
        }
    }

    /// <summary>
    /// True when any innate ability in PlayerMe's inventory has this id; the loop does not stop at
    /// the first match.
    /// </summary>
    bool CheckHaveInnateAbilityPlayerMe(int id)
    {
        bool isHas = false;
        foreach (var item in SGPlayersManager.PlayerMe.Inventory.listInnateAbility)
        {
            if (item.Value.ID == id)
            {
                isHas = true;
            }
        }
        return isHas;
    }

    /// <summary>
    /// Same check against the challenger's list of innate ability ids.
    /// </summary>
    bool CheckHaveInnateAbilityChallenger(int id)
    {
        bool isHas = false;
        for (int i = 0; i < SGPlayersManager.Challenger.InnateAbility.Count; i++)
        {
            if (SGPlayersManager.Challenger.InnateAbility[i] == id)
            {
                isHas = true;
            }
        }
        return isHas;
    }
}
