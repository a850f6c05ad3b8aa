/*
 * Runs a chest-opening dialog. Shown reads a ChestRewardInfo from Parameter, picks the matching 3D
 * chest model and counts the reward cards. Each tap on the chest goes through OnClickedChest3D,
 * which plays the opening animation. Once isCompleteFirstOpen is true, each tap calls OnShowReward
 * to put one reward on the solo card: gold first, then each experience reward, then each granted
 * item. After the last slot, or when the player skips, the chest view is hidden and
 * ShowAllItemsReward fills a grid with every reward, revealing the tiles one at a time. Hidden
 * resets the static chest values and opens the rate-game dialog with a flag set from the rarities
 * in the grid.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the reveal position in idxReward and idxUpdateExp between taps, so each call to
/// OnShowReward resumes where the previous one stopped.
/// </summary>
public class PopupOpenChest : UIDialog
{
    /// <summary>
    /// Static callback raised near the end of Shown's setup with this dialog, after the chest model
    /// is chosen and before the remaining-card count is written.
    /// </summary>
    public static System.Action<PopupOpenChest> OnCompleteShowChest;
    /// <summary>
    /// Animator state played on the first tap of the chest; CHEST_OPEN_SECOND_STATE_NAME is
    /// replayed on each later tap once isCompleteFirstOpen is true.
    /// </summary>
    const string CHEST_OPEN_FIRST_STATE_NAME = "chests_open";
    const string CHEST_OPEN_SECOND_STATE_NAME = "chests_open_02";
    private const string ITEM_REWARD_OPEN_START_NAME = "on";
    /// <summary>
    /// The chest model currently on screen. It is kept across showings so Shown can hide the
    /// previous model before choosing the one for the new chest type.
    /// </summary>
    private GameObject chest3D;
    public GameObject chestSilver;
    public GameObject chestGolden;
    public GameObject chestPlatinum;
    public GameObject chestCrystal;
    public GameObject chestEpic;
    public GameObject chestLegendary;
    public GameObject chestImmortal;
    /// <summary>
    /// Root of the 3D chest view; it is hidden when the reward grid under itemRewardCollections is
    /// shown.
    /// </summary>
    public GameObject chest3DContent;
    public GameObject itemRewardCollections;
    public Transform itemContent;
    public ItemChestRewardComp itemPrefab;
    public ItemChestRewardSolo itemRewardSolo;
    /// <summary>
    /// True until the first tap on the chest, so that tap plays the first opening state instead of
    /// revealing a reward.
    /// </summary>
    bool isFirstOpenChest;
    [HideInInspector]
    public bool isCompleteFirstOpen;
    public Animator animItemReward;
    /// <summary>
    /// Each of these emits one particle per revealed card while cards remain, and all are stopped
    /// when the count reaches zero.
    /// </summary>
    public ParticleSystem[] objs_chestHalo;
    /// <summary>
    /// Passed unchanged into every card data object built in OnShowReward.
    /// </summary>
    bool isFastTap;

    public GameObject buttonSkip;
    public Button btn_Claim;
    public static System.Action OnShowPopup = null;

    /// <summary>
    /// Grid tiles built by ShowAllItemsReward. The list is cleared at the start of each build and
    /// scanned afterwards for rarities of Epic or above.
    /// </summary>
    private List<ItemChestRewardComp> allRewards = new List<ItemChestRewardComp>();
    private ChestRewardInfo rewardInfo;
    /// <summary>
    /// Reveal slot: 0 is the gold card, 1 is the whole group of experience rewards, and 2 onward
    /// maps to rewardInfo.items[idxReward - 2].
    /// </summary>
    private int idxReward;
    /// <summary>
    /// Index of the next experience reward to show while idxReward is 1.
    /// </summary>
    private int idxUpdateExp;
    /// <summary>
    /// Number of reveal slots. Once idxReward reaches it, OnShowReward switches to the grid.
    /// </summary>
    private int totalItemReward;
    /// <summary>
    /// One shared wait object reused by every activeChest coroutine; it sets how long Claim stays
    /// disabled after a chest tap.
    /// </summary>
    private WaitForSeconds waitNextButton = new WaitForSeconds(.7f);

    /// <summary>
    /// Seconds between enabling the Animators of successive grid tiles.
    /// </summary>
    public float TimeDelay = 0.3f;

    /// <summary>
    /// Counter shown on the solo card. Gold counts only when it is positive, and every experience
    /// reward and item adds one.
    /// </summary>
    private int remainCards;
    /// <summary>
    /// Static chest values that Hidden resets, to null and to SILVER.
    /// </summary>
    public static ChestRewardResponse chestRewardRes;
    public static ChestType chestType;
    /// <summary>
    /// Set by ShowAllItemsReward and passed to the rate-game dialog in Hidden. If the grid is not
    /// built in this showing, the value from the previous showing is kept.
    /// </summary>
    private bool canRateGame;

    public override void Init()
    {
        // The item prefab is only a template for AddItemRewardObject, so it is hidden here. The
        // silver chest is also hidden until Shown selects a model.
        base.Init();
        itemPrefab.gameObject.SetActive(false);
        chestSilver.SetActive(false);
    }

    public override void Shown()
    {
        base.Shown();
        // Closes the chest info dialog before the opening sequence starts.
        UIManager.HideDialog(UIDialogName.PopupChestInfo);

        if (OnShowPopup != null)
            OnShowPopup();
        // Hides the main menu's top renders while the chest is open; Hidden turns them back on
        // under its own conditions.
        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ActiveTopRenders(false, false);

        // Removes tiles left from an earlier opening, so the reveal loop in ShowAllItemsReward
        // walks only this chest's tiles.
        SGGameObjectUtils.ClearAllChild(itemContent.gameObject);

        // Each showing starts in the 3D chest view, with the grid and the solo card hidden.
        chest3DContent.SetActive(true);
        itemRewardCollections.SetActive(false);
        itemRewardSolo.gameObject.SetActive(false);

        // Parameter must be a ChestRewardInfo: any other type makes the cast throw, and a null
        // Parameter fails at the first field read.
        rewardInfo = (ChestRewardInfo)Parameter;
        // Restart the reveal from the gold slot and the first experience reward.
        idxReward = 0;
        idxUpdateExp = 0;

        // Slot count that matches idxReward's layout: one slot for gold, one for the whole
        // experience group and one per item. For example, three items give 5 slots when the gold
        // test passes.
        totalItemReward = 0;
        if (rewardInfo.goldReward >= 0)
        {
            totalItemReward += 1;
        }
        if (rewardInfo.itemsRewardExp == null || rewardInfo.itemsRewardExp.Count >= 0)
        {
            totalItemReward += 1;
        }
        if (rewardInfo.items != null && rewardInfo.items.Count > 0)
        {
            totalItemReward += rewardInfo.items.Count;
        }

        // Hide the model from the previous showing before it is replaced.
        if (chest3D != null)
        {
            chest3D.SetActive(false);
        }
        // Maps the chest type to its scene model. A type not listed here leaves chest3D as it was.
        switch (rewardInfo.chestType)
        {
            case ChestType.SILVER:
                chest3D = chestSilver;
                break;
            case ChestType.GOLD:
                chest3D = chestGolden;
                break;
            case ChestType.PLATINUM:
                chest3D = chestPlatinum;
                break;
            case ChestType.CRYSTAL:
                chest3D = chestCrystal;
                break;
            case ChestType.EPIC:
                chest3D = chestEpic;
                break;
            case ChestType.LEGENDARY:
                chest3D = chestLegendary;
                break;
            case ChestType.IMMORTAL:
                chest3D = chestImmortal;
                break;
        }
        chest3D.SetActive(true);
        // The next tap plays the first opening state. Reward cards wait until isCompleteFirstOpen
        // becomes true again.
        isFirstOpenChest = true;
        isCompleteFirstOpen = false;
        buttonSkip.SetActive(true);

        if (OnCompleteShowChest != null)
        {
            OnCompleteShowChest(this);
        }
        // Example: gold 100, two experience rewards and three items give 1 + 2 + 3 = 6 cards
        // remaining.
        remainCards = rewardInfo.goldReward > 0 ? 1 : 0;
        if (rewardInfo.items != null)
            remainCards += rewardInfo.items.Count;
        if (rewardInfo.itemsRewardExp != null)
            remainCards += rewardInfo.itemsRewardExp.Count;
        itemRewardSolo.txt_CardsRemain.text = remainCards.ToString();
    }

    public override void Hidden()
    {
        base.Hidden();

        // Drop the reward data and reset the static chest values so the next opening starts from
        // defaults.
        rewardInfo = null;
        chestRewardRes = null;
        chestType = ChestType.SILVER;

        // The rate-game dialog is shown on every close. canRateGame tells it whether this chest
        // qualified.
        PopupRateGame.PopupRateGameParams popupRateGameParams = new PopupRateGame.PopupRateGameParams(canRateGame);
        UIManager.ShowDialog(UIDialogName.PopupRateGame, popupRateGameParams);

        // The top renders come back only when the main menu exists, the shop container instance is
        // valid and the shop's main content is not active.
        if (MainMenuUI.instance != null && ManualSingletonMono<ShopUIContainer>.IsInstanceValid() && !ManualSingletonMono<ShopUIContainer>.Instance.mainUIContent.activeSelf)
            MainMenuUI.instance.ActiveTopRenders(true, false);
        if (OnHidePopup != null)
            OnHidePopup.Invoke();
    }

    public static System.Action OnHidePopup;

    /// <summary>
    /// Switches from the chest view to the grid and starts building it. OnShowReward also calls
    /// this after the last reveal slot. The coroutine is started by name, so StopCoroutine with the
    /// same string can stop it.
    /// </summary>
    public void OnClickedSkip()
    {
        SfxController.Sound.MenuBtnTap();
        this.chest3DContent.SetActive(false);
        StartCoroutine("ShowAllItemsReward");
        itemRewardCollections.SetActive(true);
    }

    public void OnClickedClaim()
    {
        // Closes the dialog without its own close sound, then plays the confirm sound.
        CloseDialog_NoSound();
        SfxController.Sound.BtnConfirm();
    }


    /// <summary>
    /// Re-enables Claim after the shared 0.7 second wait.
    /// </summary>
    IEnumerator activeChest()
    {
        yield return waitNextButton;
        btn_Claim.interactable = true;
    }

    /// <summary>
    /// Each tap disables Claim for 0.7 seconds. If the chest model has no Animator, nothing else
    /// happens. The first tap only plays the opening state. Later taps replay the second state and
    /// reveal the next reward, but only once isCompleteFirstOpen is set; until then they are
    /// ignored.
    /// </summary>
    public void OnClickedChest3D()
    {
        btn_Claim.interactable = false;
        StartCoroutine(activeChest());
        SfxController.Sound.BtnConfirm();
        Animator anim = chest3D.GetComponent<Animator>();
        if (anim != null)
        {
            if (isFirstOpenChest == true)
            {
                // Layer -1 with normalized time 0 restarts the named state from its beginning,
                // even if it is already playing.
                anim.Play(CHEST_OPEN_FIRST_STATE_NAME, -1, 0f);
                isFirstOpenChest = false;
            }
            else
            {
                if (isCompleteFirstOpen)
                {
                    anim.Play(CHEST_OPEN_SECOND_STATE_NAME, -1, 0f);
                    OnShowReward();
                }
            }
        }
    }

    /// <summary>
    /// Shows one reward on the solo card per call and advances idxReward. A slot with nothing to
    /// show falls through to the next slot within the same call. Trace for gold 50, two experience
    /// rewards and one item: call 1 shows gold and moves to slot 1. Calls 2 and 3 show the two
    /// experience entries, and the second one moves to slot 2. Call 4 shows the item and moves to
    /// 3. Call 5 finds 3 &gt;= totalItemReward and opens the grid.
    /// </summary>
    public void OnShowReward()
    {
        // Without a solo card there is nothing to update, and neither the counter nor the indices
        // change.
        if (itemRewardSolo == null)
        {
            return;
        }

        // The counter drops on every call, before the slot check below.
        remainCards -= 1;
        itemRewardSolo.txt_CardsRemain.text = remainCards.ToString();

        var isRemain = remainCards > 0;

        // While cards remain, each halo emits one particle. At zero, Stop(true) also stops the
        // child particle systems.
        if (isRemain)
        {
            for (int i = 0; i < objs_chestHalo.Length; i++)
            {
                objs_chestHalo[i].Emit(1);
            }
        }
        else
        {
            for (int i = 0; i < objs_chestHalo.Length; i++)
            {
                objs_chestHalo[i].Stop(true);
            }
        }

        // All slots have been shown, so switch to the grid instead of showing another card.
        if (idxReward >= totalItemReward)
        {
            OnClickedSkip();
            return;
        }
        // Gold slot. With no gold, idxReward moves to 1 and the experience branch below runs in
        // the same call.
        if (idxReward == 0)
        {
            if (rewardInfo.goldReward > 0)
            {
                // The currency data carries the reward amount together with the player's current
                // gold balance.
                itemRewardSolo.ShowGold(new ItemChestRewardSolo.CurrencyData(rewardInfo.goldReward, SGPlayersManager.PlayerMe.Property.Gold, I2.Loc.ScriptLocalization.SHOP_GOLD, "sp_gold"));
            }
            else
            {
                idxReward += 1;
            }
        }
        // Experience slot: each call shows one entry of itemsRewardExp.
        if (idxReward == 1)
        {
            if (rewardInfo.itemsRewardExp != null && rewardInfo.itemsRewardExp.Count > 0) // Check TH co CharacterExp va AbilityExp
            {
                if (idxUpdateExp < rewardInfo.itemsRewardExp.Count)
                {
                    ItemRewardExp itemRewardExp = rewardInfo.itemsRewardExp[idxUpdateExp];
                    string itemClass = ADSharedUtils.GetItemClassById(itemRewardExp.itemId);
                    // The class string decides which config and inventory are read. A class other
                    // than Ability or Character shows nothing here, but the entry is still used
                    // up.
                    if (itemClass.Equals("Ability"))
                    {
                        // If the ability id is missing from resources, nothing is shown for this
                        // entry, but idxUpdateExp still advances.
                        BaseSkill ability = SGResourceManager.GetAbilityByID(int.Parse(itemRewardExp.itemId));
                        if (ability != null)
                        {
                            int abilityIdInt = int.Parse(itemRewardExp.itemId);
                            AbilityRarity abilityRarity = ADSharedUtils.GetAbilityRateById(abilityIdInt);
                            string abilityName = LocalizationManager.GetLocalizeWithName(ability.displayName);
                            Texture2D abilityIcon = SGResourceManager.GetAbilityIconTex(ability.iconName);
                            int currentExp;
                            int abilityLevel = 1;
                            AbilityDetail abilityDetail = null;
                            SGPlayersManager.PlayerMe.Inventory.listAbility.TryGetValue(int.Parse(itemRewardExp.itemId), out abilityDetail);
                            // Counts as new when the ability is not owned, or when it is at level
                            // 1 with zero exp or with exp exactly equal to this reward. Example:
                            // level 1, Exp 40, expReward 40 counts as new, so the bar starts at 40
                            // on level 1.
                            bool isNewAbility = abilityDetail == null || (abilityDetail.Level == 1 && (abilityDetail.Exp == 0 || abilityDetail.Exp - itemRewardExp.expReward == 0));
                            if (!isNewAbility)
                            {
                                abilityLevel = abilityDetail.Level;
                                currentExp = abilityDetail.Exp;
                            }
                            else
                            {
                                currentExp = itemRewardExp.expReward;
                            }
                            // The exp cap for the shown level comes from the upgrade config for
                            // that level and this ability's rarity.
                            int maxExp = SGConfigManager.configUpgradeAbility.GetConfigByLevel(abilityLevel).GetAmount(abilityRarity);
                            int levelToGet = abilityDetail != null ? abilityDetail.Level : 1;
                            // Tutorial chests always show level 1.
                            if (rewardInfo != null && rewardInfo.isTutorial)
                            {
                                levelToGet = 1;
                            }
                            itemRewardSolo.ShowUpgradableData(new ItemChestRewardSolo.UpgradeableData(
                                ability.targetType == AbilityTargetType.Passive,
                                !isNewAbility,
                                abilityIcon,
                                abilityName,
                                abilityRarity,
                                itemRewardExp.expReward,
                                levelToGet,
                                currentExp,
                                maxExp,
                                isFastTap,
                                false));
                        }
                    }
                    else if (itemClass.Equals("Character"))
                    {
                        // Mirrors the ability path, but reads the character inventory list, takes
                        // rarity from the config record and takes the exp cap from the character
                        // level config.
                        ConfigCharacterRecord characterRecord = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(itemRewardExp.itemId));
                        if (characterRecord != null)
                        {
                            int currentExp;
                            int itemid = int.Parse(itemRewardExp.itemId);
                            string itemName = LocalizationManager.GetLocalizeWithName(characterRecord.displayName);
                            Texture2D itemIcon = SGResourceManager.GetCharacterIconTex(characterRecord.avatar);
                            AbilityRarity itemRarity = (AbilityRarity)characterRecord.rarity;
                            int abilityLevel = 1;
                            PlayerCharacter charaDetail = SGPlayersManager.PlayerMe.Inventory.listCharacters.FirstOrDefault(x => x.id == itemid);
                            // Same test for new as for abilities: not owned, or at level 1 with
                            // exp 0 or exp equal to this reward.
                            bool isNewCharacter = charaDetail == null || (charaDetail.level == 1 && (charaDetail.exp == 0 || charaDetail.exp - itemRewardExp.expReward == 0));
                            if (!isNewCharacter)
                            {
                                abilityLevel = charaDetail.level;
                                currentExp = charaDetail.exp;
                            }
                            else
                            {
                                currentExp = itemRewardExp.expReward;
                            }
                            int maxExp = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(abilityLevel);
                            int levelToGet = !isNewCharacter ? charaDetail.level : 1;
                            itemRewardSolo.ShowUpgradableData(new ItemChestRewardSolo.UpgradeableData(
                                true,
                                !isNewCharacter,
                                itemIcon,
                                itemName,
                                itemRarity,
                                itemRewardExp.expReward,
                                levelToGet,
                                currentExp,
                                maxExp,
                                isFastTap,
                                true));
                        }
                        else
                        {
                            Debug.LogErrorFormat("Character Not Found. Id = {0}", itemRewardExp.itemId);
                        }
                    }
                    // Move to the next entry. Only after the last entry does idxReward move on to
                    // the item slots. The early return skips the idxReward increment at the end of
                    // the method, so each experience entry takes its own call.
                    idxUpdateExp++;
                    if (idxUpdateExp >= rewardInfo.itemsRewardExp.Count)
                    {
                        idxReward += 1;
                    }
                    return;
                }
            }
            else if (rewardInfo.itemsRewardExp == null || rewardInfo.itemsRewardExp.Count == 0)
            {
                idxReward += 1;
            }
        }
        // Item slots: slot 2 maps to items[0]. An index past the list shows nothing, but idxReward
        // still advances.
        if (idxReward >= 2 && rewardInfo.items != null)
        {
            int itemIdx = idxReward - 2;
            if (itemIdx < rewardInfo.items.Count)
            {
                ItemGrantResponse item = rewardInfo.items[itemIdx];
                int itemLevel = 1;
                // item_level and item_exp are read from custom data. When a value is present but
                // cannot be parsed, int.TryParse sets 0, which replaces the default.
                if (item.customData != null && item.customData.ContainsKey("item_level"))
                {
                    int.TryParse(item.customData["item_level"], out itemLevel);
                }
                int itemExp = 0;
                if (item.customData != null && item.customData.ContainsKey("item_exp"))
                {
                    int.TryParse(item.customData["item_exp"], out itemExp);
                }

                // Granted abilities always show as not yet owned, at level 1, with zero current
                // exp against the level 1 cap for their rarity.
                if (item.itemClass.Equals("Ability"))
                {
                    int abilityId = int.Parse(item.id);
                    BaseSkill ability = SGResourceManager.GetAbilityByID(abilityId);
                    if (ability != null)
                    {
                        AbilityRarity abilityRarity = ADSharedUtils.GetAbilityRateById(abilityId);
                        string abilityName = LocalizationManager.GetLocalizeWithName(ability.displayName);
                        Texture2D abilityIcon = SGResourceManager.GetAbilityIconTex(ability.iconName);
                        AbilityDetail abilityDetail = null;
                        SGPlayersManager.PlayerMe.Inventory.listAbility.TryGetValue(abilityId, out abilityDetail);
                        int currentExp = 0;
                        int maxExp = SGConfigManager.configUpgradeAbility.GetConfigByLevel(1).GetAmount(abilityRarity);
                        int levelToGet = abilityDetail != null ? abilityDetail.Level : 1;
                        levelToGet = 1;
                        itemRewardSolo.ShowUpgradableData(new ItemChestRewardSolo.UpgradeableData(
                            ability.targetType == AbilityTargetType.Passive,
                            false,
                            abilityIcon,
                            abilityName,
                            abilityRarity,
                            currentExp,
                            levelToGet,
                            0,
                            maxExp,
                            isFastTap,
                            false));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Ability Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Weapon"))
                {
                    int wpId = int.Parse(item.id);
                    ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(wpId);
                    if (weapon != null)
                    {
                        string weaponName = LocalizationManager.GetLocalizeWithName(weapon.displayName);
                        Sprite weaponSprite = SGResourceManager.GetWeaponIcon(weapon.icon);
                        Texture2D abilityIcon = SGResourceManager.GetWeaponIconTex(weapon.icon);
                        AbilityRarity itemRarity = AbilityRarity.Common;
                        // Main stats come from the weapon config. Bonus stats and the displayed
                        // rarity come from the item id and custom data; the rarity holds Common
                        // only until that call sets it.
                        LineInfoStatsData[] mainStats = ADUtils.GetMainStatsForLineInfo(weapon).ToArray();
                        LineInfoStatsData[] bonusStats = ADUtils.GetBonusStatsForLineInfo(item.id, item.customData, out itemRarity).ToArray();
                        // Weapons are shown on an equipment card at level 1.
                        itemRewardSolo.ShowEquipmentItem(new ItemChestRewardSolo.EquipmentData(abilityIcon, weaponName, itemRarity, 1,
                                                                                               mainStats, bonusStats.ToArray(), isFastTap));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Weapon Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Equipment"))
                {
                    int equipIdInt = int.Parse(item.id);
                    ConfigEquipmentRecord equip = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(item.id));
                    if (equip != null)
                    {
                        string equipName = LocalizationManager.GetLocalizeWithName(equip.displayName);
                        Sprite equipSprite = SGResourceManager.GetEquipmentIcon(equip.icon);
                        Texture2D abilityIcon = SGResourceManager.GetEquipmentIconTex(equip.icon);
                        // Same as for weapons, using the equipment config and equipment icons.
                        LineInfoStatsData[] mainStats = ADUtils.GetMainStatsForLineInfo(equip).ToArray();
                        AbilityRarity itemRarity = AbilityRarity.Common;
                        LineInfoStatsData[] bonusStats = ADUtils.GetBonusStatsForLineInfo(item.id, item.customData, out itemRarity).ToArray();
                        itemRewardSolo.ShowEquipmentItem(new ItemChestRewardSolo.EquipmentData(abilityIcon, equipName, itemRarity, 1,
                                                                                               mainStats, bonusStats.ToArray(), isFastTap));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Equipment Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Character"))
                {
                    // Granted characters always show as new, at level 1 with zero exp against the
                    // level 1 requirement.
                    ConfigCharacterRecord characterRecord = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(item.id));
                    if (characterRecord != null)
                    {
                        int itemid = int.Parse(item.id);
                        string itemName = LocalizationManager.GetLocalizeWithName(characterRecord.displayName);
                        Texture2D itemIcon = SGResourceManager.GetCharacterIconTex(characterRecord.avatar);
                        AbilityRarity itemRarity = (AbilityRarity)characterRecord.rarity;
                        int currentExp = 0;
                        int maxExp = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(1);
                        bool isNewCharacter = true;
                        int levelToGet = 1;
                        itemRewardSolo.ShowUpgradableData(new ItemChestRewardSolo.UpgradeableData(
                            true,
                            !isNewCharacter,
                            itemIcon,
                            itemName,
                            itemRarity,
                            currentExp,
                            levelToGet,
                            currentExp,
                            maxExp,
                            isFastTap,
                            true));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Character Not Found. Id = {0}", item.id);
                    }

                }
            }
        }
        // Show the solo card and move to the next slot. The experience branch returns before this
        // point and advances idxReward itself.
        itemRewardSolo.gameObject.SetActive(true);
        idxReward += 1;
    }

    /// <summary>
    /// Builds one hidden grid tile per reward, in the same order as the solo reveal: gold,
    /// experience rewards, then items. It then sets canRateGame and reveals the tiles one every
    /// TimeDelay seconds. It exits at once when rewardInfo is null.
    /// </summary>
    IEnumerator ShowAllItemsReward()
    {
        if (rewardInfo == null)
            yield break;
        allRewards.Clear();

        // Gold gets a tile only when it is positive. The tile has no icon sprite; the gold image
        // goes in the frame slot.
        if (rewardInfo.goldReward > 0)
        {
            AddItemRewardObject(false, rewardInfo.goldReward, AbilityRarity.Common, null, SGResourceManager.GetCommonIcon("gold_in_chest_bgd")); // Gold
        }
        if (rewardInfo.itemsRewardExp != null && rewardInfo.itemsRewardExp.Count > 0)
        {
            for (int i = 0; i < rewardInfo.itemsRewardExp.Count; i++)
            {
                ItemRewardExp itemRewardExp = rewardInfo.itemsRewardExp[i];
                string itemClass = ADSharedUtils.GetItemClassById(itemRewardExp.itemId);
                if (itemClass.Equals("Ability"))
                {
                    int abilityIdInt = int.Parse(itemRewardExp.itemId);
                    BaseSkill ability = SGResourceManager.GetAbilityByID(abilityIdInt);
                    AbilityDetail abilityDetail = null;
                    SGPlayersManager.PlayerMe.Inventory.listAbility.TryGetValue(abilityIdInt, out abilityDetail);
                    // New here means not owned, or at level 1 with zero exp. Unlike the solo card,
                    // exp equal to the reward does not count as new.
                    bool isNew = abilityDetail == null || (abilityDetail.Level == 1 && abilityDetail.Exp == 0);
                    if (ability != null)
                    {
                        // Ability tiles pass the ability icon as the frame image, with no separate
                        // icon sprite.
                        AddItemRewardObject(isNew, itemRewardExp.expReward, ADSharedUtils.GetAbilityRateById(int.Parse(itemRewardExp.itemId)), null,
                                            SGResourceManager.GetAbilityIcon(ability.iconName));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Ability Not Found. Id = {0}", itemRewardExp.itemId);
                    }
                }
                else if (itemClass.Equals("Character"))
                {
                    int chaId = int.Parse(itemRewardExp.itemId);
                    ConfigCharacterRecord characterRecord = SGConfigManager.configCharacter.GetCharacterByID(chaId);
                    if (characterRecord != null)
                    {
                        PlayerCharacter charaDetail = SGPlayersManager.PlayerMe.Inventory.listCharacters.FirstOrDefault(x => x.id == chaId);
                        // Same test for new as for ability tiles. The tile uses the character icon
                        // and a frame chosen by the character's rarity.
                        bool isNewCharacter = charaDetail == null || (charaDetail.level == 1 && charaDetail.exp == 0);
                        AddItemRewardObject(isNewCharacter,
                            itemRewardExp.expReward,
                            (AbilityRarity)characterRecord.rarity,
                            SGResourceManager.GetCharacterIcon(characterRecord.avatar),
                            SGResourceManager.GetFramesNoLabelByRarity((((AbilityRarity)characterRecord.rarity)).ToString()));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Character Not Found. Id = {0}", itemRewardExp.itemId);
                    }
                }
            }
        }
        if (rewardInfo.items != null && rewardInfo.items.Count > 0)
        {
            for (int i = 0; i < rewardInfo.items.Count; i++)
            {
                ItemGrantResponse item = rewardInfo.items[i];
                int itemLevel = 1;
                if (item.customData != null && item.customData.ContainsKey("item_level"))
                {
                    int.TryParse(item.customData["item_level"], out itemLevel);
                }
                int itemExp = 0;
                if (item.customData != null && item.customData.ContainsKey("item_exp"))
                {
                    int.TryParse(item.customData["item_exp"], out itemExp);
                }

                if (item.itemClass.Equals("Ability"))
                {
                    BaseSkill ability = SGResourceManager.GetAbilityByID(int.Parse(item.id));
                    if (ability != null)
                    {
                        int itemExps = 0;
                        if (item.customData != null && item.customData.ContainsKey("item_exp"))
                        {
                            int.TryParse(item.customData["item_exp"], out itemExps);
                        }
                        int abilityIdInt = int.Parse(item.id);
                        AbilityDetail abilityDetail = null;
                        SGPlayersManager.PlayerMe.Inventory.listAbility.TryGetValue(abilityIdInt, out abilityDetail);
                        bool isNew = abilityDetail == null || (abilityDetail.Level == 1 && abilityDetail.Exp == 0);
                        // Granted ability tiles show item_exp from custom data as their value. It
                        // is 0 when the key is absent, which leaves the label blank.
                        AddItemRewardObject(isNew, itemExp, ADSharedUtils.GetAbilityRateById(abilityIdInt), null, SGResourceManager.GetAbilityIcon(ability.iconName));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Ability Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weapon = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(item.id));
                    if (weapon != null)
                    {
                        // Weapon and equipment rarity comes from the item's custom data and
                        // selects the frame and background. The value 0 leaves the label blank.
                        AbilityRarity rarity = ADUtils.GetOpenChestItemRarity(item.customData);
                        AddItemRewardObject(false, 0, rarity, SGResourceManager.GetWeaponIcon(weapon.icon), SGResourceManager.GetFramesNoLabelByRarity(rarity.ToString()), SGResourceManager.GetRarityBackground(rarity.ToString()));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Weapon Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equip = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(item.id));
                    if (equip != null)
                    {
                        AbilityRarity rarity = ADUtils.GetOpenChestItemRarity(item.customData);
                        AddItemRewardObject(false, 0, rarity, SGResourceManager.GetEquipmentIcon(equip.icon), SGResourceManager.GetFramesNoLabelByRarity(rarity.ToString()), SGResourceManager.GetRarityBackground(rarity.ToString()));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Equipment Not Found. Id = {0}", item.id);
                    }
                }
                else if (item.itemClass.Equals("Character"))
                {
                    int chaId = int.Parse(item.id);
                    ConfigCharacterRecord characterRecord = SGConfigManager.configCharacter.GetCharacterByID(chaId);
                    if (characterRecord != null)
                    {
                        PlayerCharacter charaDetail = SGPlayersManager.PlayerMe.Inventory.listCharacters.FirstOrDefault(x => x.id == chaId);
                        // Granted characters always carry the new marker and no value.
                        bool isNewCharacter = true;
                        AddItemRewardObject(isNewCharacter,
                            0,
                            (AbilityRarity)characterRecord.rarity,
                            SGResourceManager.GetCharacterIcon(characterRecord.avatar),
                            SGResourceManager.GetFramesNoLabelByRarity((((AbilityRarity)characterRecord.rarity)).ToString()));
                    }
                    else
                    {
                        Debug.LogErrorFormat("Character Not Found. Id = {0}", item.id);
                    }

                }
            }
        }

        // Rarity values of 2 or more count as Epic or above.
        int epicCounts = 0;
        if (allRewards.Count > 0)
        {
            var arr = allRewards.Where(x => (int)x.rarity >= 2).ToArray(); // >= Epic
            epicCounts = arr.Length;
        }

        // Rating is offered only when the chest type's value is at least 1 and at least one tile
        // is Epic or above, so a chest type with value 0 never qualifies.
        canRateGame = (int)rewardInfo.chestType >= 1 && epicCounts > 0;

        // Enables each tile's Animator in child order and waits TimeDelay after each one. With
        // five tiles and a delay of 0.3, the last tile starts at 1.2 seconds.
        for (int i = 0; i < itemContent.childCount; i++)
        {
            itemContent.GetChild(i).GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(TimeDelay);
        }
    }

    /// <summary>
    /// Creates a tile from itemPrefab under itemContent through SGGameObjectUtils.LoadGameObject
    /// and fills it in. A value of 0 leaves the label empty; any other value shows as x and the
    /// number, so 250 shows x250. Each image is enabled only when its sprite is given.
    /// </summary>
    private void AddItemRewardObject(bool isNew,
                                    int value,
                                    AbilityRarity itemRarity,
                                    Sprite sprite = null,
                                    Sprite frame = null,
                                    Sprite bg = null)
    {
        var obj = SGGameObjectUtils.LoadGameObject(itemContent, itemPrefab.gameObject);
        ItemChestRewardComp itemChestComp = obj.GetComponent<ItemChestRewardComp>();
        itemChestComp.lbValue.text = value == 0 ? string.Empty : string.Format("x{0}", value);
        itemChestComp.img_icon.enabled = sprite != null;
        itemChestComp.img_icon.sprite = sprite;
        itemChestComp.img_frame.enabled = frame != null;
        itemChestComp.img_frame.sprite = frame;
        itemChestComp.img_background.enabled = bg != null;
        itemChestComp.img_background.sprite = bg;
        itemChestComp.img_new.enabled = isNew;
        itemChestComp.rarity = itemRarity;
        // The tile starts fully transparent with its Animator off, so it stays invisible until the
        // reveal loop in ShowAllItemsReward enables the Animator.
        obj.GetComponent<CanvasGroup>().alpha = 0;
        obj.GetComponent<Animator>().enabled = false;
        // The prefab was deactivated in Init, so the tile is switched on here.
        obj.SetActive(true);
        // Recorded so the rarity scan in ShowAllItemsReward includes this tile.
        allRewards.Add(itemChestComp);
    }
}
