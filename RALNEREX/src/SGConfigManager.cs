/*
 * Holds each game configuration table in a public static field and fills those fields from one of
 * two sources. LoadAllConfigLocal builds every table and loads it from an asset path, made of a
 * folder prefix plus a fixed file name: shared tables first, then client-only ones.
 * LoadConfigByTextAssets takes an array of TextAssets the caller has already loaded, matches each
 * asset's name to a config type, and replaces only the tables that appear in the array. Both
 * methods write the same static fields, so whichever runs last decides what other code reads. A
 * table that no loader has touched stays null.
 */
using UnityEngine;
using System;

/// <summary>
/// Derives from ManualSingletonMono, but the tables are static fields. Code reaches them through
/// the class name, e.g. SGConfigManager.configWeapon, and every instance of the component shares
/// them.
/// </summary>
public class SGConfigManager : ManualSingletonMono<SGConfigManager>
{
    /// <summary>
    /// Folder prefix for the first group of tables. Each load appends a file name with no leading
    /// slash, so the trailing slash here is required: "Configs/Share/" + "ConfigWeapon" gives
    /// "Configs/Share/ConfigWeapon". These prefixes are mutable statics, so assigning a new value
    /// before LoadAllConfigLocal runs moves every table that uses it.
    /// </summary>
    public static string CONF_PATH_SHARE = "Configs/Share/";
    /// <summary>
    /// Prefix for the second group, used from configWeaponAnim onward in LoadAllConfigLocal; the
    /// same trailing-slash rule applies.
    /// </summary>
    public static string CONF_PATH_CLIENT_ONLY = "Configs/ClientOnly/";
    public static string CONF_PATH_SERVER_ONLY = "_AbilityDraft/Editor/ConfigServerOnly/";

    /// <summary>
    /// Each field holds one loaded table and is null until a loader assigns it. Every load assigns
    /// a freshly constructed instance rather than refilling the old one, so a reference copied out
    /// before a reload keeps pointing at the earlier data.
    /// </summary>
    public static ConfigAbilityUnlock configAbilityUnlock;
    public static ConfigWeapon configWeapon;
    public static ConfigEquipment configEquipment;
    public static ConfigCharacter configCharacter;
    public static ConfigUpgradeAbility configUpgradeAbility;
    public static ConfigAbilityStats configAbilityStats;
    public static ConfigEquipmentUpgrade configEquipmentUpgrade;
    /// <summary>
    /// Loaded from a file named ConfigTierAndStar, not from a file named after its type, and both
    /// loaders special-case that name.
    /// </summary>
    public static ConfigEquipmentStarAndTierStats configEquipmentStarAndTierStats;
    public static ConfigBonusAttribute configBonusAttribute;
    public static ConfigItemWeight configItemWeight;
    public static ConfigAccountLevel configAccountLevel;
    public static ConfigCharacterLevel configCharacterLevel;
    public static ConfigLeagueMatch configLeagueMatch;
    public static ConfigEquipmentEnhance configEquipmentEnhance;
    public static ConfigBattlePass configBattlePass;
    public static ConfigBattlePassReward configBattlePassReward;
    public static ConfigPVETowerTheLight configPVETowerTheLight;
    public static ConfigPVEReward configPVEReward;
    public static ConfigChestShop configChestShop;
    public static ConfigGoldShop configGoldShop;
    public static ConfigGemShop configGemShop;
    /// <summary>
    /// Named configBooster, but it holds a ConfigBoosterShop loaded from the file of that type's
    /// name.
    /// </summary>
    public static ConfigBoosterShop configBooster;
    public static ConfigShield configShield;
    public static ConfigDailyDeal configDailyDeal;
    public static ConfigSpecialOfferProduct configSpecialOfferProduct;
    public static ConfigSpecialOfferReward configSpecialOfferReward;
    public static ConfigTierProduct configTierProduct;
    public static ConfigTierPack configTierPack;
    public static ConfigLevelProduct configLevelProduct;
    public static ConfigLevelPack configLevelPack;
    public static ConfigClan configClan;
    public static ConfigOpenChest configOpenChest;
    public static ConfigMatchmake configMatchmake;
    public static ConfigItemUpgrade configItemUpgrade;
    public static ConfigRarityFactorValue configRarityFactorValue;
    public static ConfigUpgradeLimit configUpgradeLimit;
    public static ConfigOpenAtLevel configOpenAtLevel;
    public static ConfigGlobalSetting configGlobalSetting;
    public static ConfigPowerRating configPowerRating;
    public static ConfigWeaponAnim configWeaponAnim;
    /// <summary>
    /// Holds a ConfigBadNickname under the field name configBadWord and is loaded from the
    /// client-only prefix.
    /// </summary>
    public static ConfigBadNickname configBadWord;

    // tutorial
    public static ConfigTutorialStepData configTutorialStepData;
    /// <summary>
    /// The tutorial tables from here through configTutorialCharacter all load from the client-only
    /// prefix.
    /// </summary>
    public static ConfigTutorialStepDataExtension configTutorialStepDataExtension;
    public static ConfigTutorialMainStep configTutorialMainStep;
    public static ConfigTutorialBattle configTutorialBattle;
    public static ConfigTutorialOpenChest configTutorialOpenChest;
    public static ConfigTutorialBattleReward configTutorialBattleReward;
    public static ConfigTutorialUserProfile configTutorialUserProfile;
    public static ConfigTutorialAbility configTutorialAbility;
    public static ConfigTutorialEquipment configTutorialEquipment;
    public static ConfigTutorialMainUI configTutorialMainUI;
    public static ConfigTutorialCharacter configTutorialCharacter;
    /// <summary>
    /// configCountry, configBadge and configQualitySetting sit under the tutorial heading but are
    /// separate tables, also loaded from the client-only prefix.
    /// </summary>
    public static ConfigCountry configCountry;
    public static ConfigBadgeIcon configBadge;
    public static ConfigQualitySetting configQualitySetting;
    public static ConfigMaxValueAttributes configMaxValueAttributes;

    /// <summary>
    /// A separate type from configAbilityStats, loaded from its own client-only file named
    /// ConfigAbilityStatBattle.
    /// </summary>
    public static ConfigAbilityStatBattle configAbilityStatBattle;
    public static ConfigInnatePower configInnatePower;

    static bool loadConfig = true;

    /// <summary>
    /// Empty; as a MonoBehaviour this component is created by Unity, and the table setup lives in
    /// the loader methods rather than here.
    /// </summary>
    public SGConfigManager ()
    {

    }

    /// <summary>
    /// Only forwards to the base Awake. Neither loader is called here, so the tables stay null
    /// until some other code runs one of them.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }
    /// <summary>
    /// Static, so it can run before any SGConfigManager component exists. It replaces every table
    /// field, one after another, by constructing a new object and calling LoadFromAssetPath with
    /// the full path and true. The calls run in a fixed sequence with no error handling here, so if
    /// one throws, the fields after it keep their previous values, which are null on a first load.
    /// Calling it again rebuilds every table from scratch.
    /// </summary>
    public static void LoadAllConfigLocal()
    {
        loadConfig = false;

        // Each table follows the same steps: construct an empty instance, store it in the static
        // field, then load into it. Because the field is assigned before loading, other code sees
        // the new, still-empty object while LoadFromAssetPath runs or if it throws.
        configAbilityUnlock = new ConfigAbilityUnlock();
        configAbilityUnlock.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigAbilityUnlock", true);

        configWeapon = new ConfigWeapon();
        configWeapon.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigWeapon", true);

        configEquipment = new ConfigEquipment();
        configEquipment.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigEquipment", true);

        configCharacter = new ConfigCharacter();
        configCharacter.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigCharacter", true);

        configUpgradeAbility = new ConfigUpgradeAbility();
        configUpgradeAbility.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigUpgradeAbility", true);

        configEquipmentUpgrade = new ConfigEquipmentUpgrade();
        configEquipmentUpgrade.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigEquipmentUpgrade", true);

        configEquipmentStarAndTierStats = new ConfigEquipmentStarAndTierStats();
        // The field's type and its file name differ here; renaming this asset means changing this
        // string and the matching name check in LoadConfigByTextAssets together.
        configEquipmentStarAndTierStats.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigTierAndStar", true);

        configAbilityStats = new ConfigAbilityStats();
        configAbilityStats.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigAbilityStats", true);

        configAccountLevel = new ConfigAccountLevel();
        configAccountLevel.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigAccountLevel", true);

        configCharacterLevel = new ConfigCharacterLevel();
        configCharacterLevel.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigCharacterLevel", true);

        configLeagueMatch = new ConfigLeagueMatch();
        configLeagueMatch.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigLeagueMatch", true);

        configChestShop = new ConfigChestShop();
        configChestShop.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigChestShop", true);

        configGoldShop = new ConfigGoldShop();
        configGoldShop.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigGoldShop", true);
        
        configGemShop = new ConfigGemShop();
        configGemShop.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigGemShop", true);

        configBooster = new ConfigBoosterShop();
        configBooster.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigBoosterShop", true);

        configShield = new ConfigShield();
        configShield.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigShield", true);

        configDailyDeal = new ConfigDailyDeal();
        configDailyDeal.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigDailyDeal", true);
        configSpecialOfferProduct = new ConfigSpecialOfferProduct();
        configSpecialOfferProduct.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigSpecialOfferProduct", true);
        configSpecialOfferReward = new ConfigSpecialOfferReward();
        configSpecialOfferReward.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigSpecialOfferReward", true);
        configTierProduct = new ConfigTierProduct();
        configTierProduct.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigTierProduct", true);
        configTierPack = new ConfigTierPack();
        configTierPack.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigTierPack", true);
        configLevelProduct = new ConfigLevelProduct();
        configLevelProduct.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigLevelProduct", true);
        configLevelPack = new ConfigLevelPack();
        configLevelPack.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigLevelPack", true);

        // configEquipmentEnhance is filled only here. LoadConfigByTextAssets has no branch for it,
        // so an asset of that name passed there leaves this value in place.
        configEquipmentEnhance = new ConfigEquipmentEnhance();
        configEquipmentEnhance.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigEquipmentEnhance", true);

        configClan = new ConfigClan();
        configClan.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigClan", true);

        configBattlePass = new ConfigBattlePass();
        configBattlePass.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigBattlePass", true);

        configOpenChest = new ConfigOpenChest();
        configOpenChest.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigOpenChest", true);

        configBattlePassReward = new ConfigBattlePassReward();
        configBattlePassReward.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigBattlePassReward", true);

        configBonusAttribute = new ConfigBonusAttribute();
        configBonusAttribute.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigBonusAttribute", true);

        configItemWeight = new ConfigItemWeight();
        configItemWeight.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigItemWeight", true);

        configPVETowerTheLight = new ConfigPVETowerTheLight();
        configPVETowerTheLight.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigPVETowerTheLight", true);

        configPVEReward = new ConfigPVEReward();
        configPVEReward.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigPVEReward", true);

        configMatchmake = new ConfigMatchmake();
        configMatchmake.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigMatchmake", true);

        configItemUpgrade = new ConfigItemUpgrade();
        configItemUpgrade.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigItemUpgrade", true);

        configRarityFactorValue = new ConfigRarityFactorValue();
        configRarityFactorValue.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigRarityFactorValue", true);

        configUpgradeLimit = new ConfigUpgradeLimit();
        configUpgradeLimit.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigUpgradeLimit", true);

        configOpenAtLevel = new ConfigOpenAtLevel();
        configOpenAtLevel.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigOpenAtLevel", true);

        configGlobalSetting = new ConfigGlobalSetting();
        configGlobalSetting.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigGlobalSetting", true);

        configPowerRating = new ConfigPowerRating();
        configPowerRating.LoadFromAssetPath(CONF_PATH_SHARE + "ConfigPowerRating", true);

        configWeaponAnim = new ConfigWeaponAnim();
        // From here to the end of the method the prefix switches to CONF_PATH_CLIENT_ONLY. Moving
        // a table between the two folders means changing only the prefix in its call.
        configWeaponAnim.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigWeaponAnim", true);

        configBadWord = new ConfigBadNickname();
        configBadWord.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigBadNickname", true);

        // tutorial
        configTutorialStepData = new ConfigTutorialStepData();
        configTutorialStepData.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialStepData", true);

        configTutorialStepDataExtension = new ConfigTutorialStepDataExtension();
        configTutorialStepDataExtension.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialStepDataExtension", true);

        configTutorialMainStep = new ConfigTutorialMainStep();
        configTutorialMainStep.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialMainStep", true);

        configTutorialBattle = new ConfigTutorialBattle();
        configTutorialBattle.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialBattle", true);

        configTutorialOpenChest = new ConfigTutorialOpenChest();
        configTutorialOpenChest.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialOpenChest", true);

        configTutorialBattleReward = new ConfigTutorialBattleReward();
        configTutorialBattleReward.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialBattleReward", true);

        configTutorialUserProfile = new ConfigTutorialUserProfile();
        configTutorialUserProfile.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialUserProfile", true);

        configTutorialAbility = new ConfigTutorialAbility();
        configTutorialAbility.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialAbility", true);

        configTutorialEquipment = new ConfigTutorialEquipment();
        configTutorialEquipment.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialEquipment", true);

        configTutorialMainUI = new ConfigTutorialMainUI();
        configTutorialMainUI.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialMainUI", true);

        configTutorialCharacter = new ConfigTutorialCharacter();
        configTutorialCharacter.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigTutorialCharacter", true);

        configCountry = new ConfigCountry();
        configCountry.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigCountry", true);

        configBadge = new ConfigBadgeIcon();
        configBadge.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigBadgeIcon", true);

        configQualitySetting = new ConfigQualitySetting();
        configQualitySetting.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigQualitySetting", true);

        // Loading MAX stats config
        configMaxValueAttributes = new ConfigMaxValueAttributes();
        configMaxValueAttributes.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigMaxValueAttributes", true);

        // Loading stat battle for show in battle
        configAbilityStatBattle = new ConfigAbilityStatBattle();
        configAbilityStatBattle.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigAbilityStatBattle", true);

        configInnatePower = new ConfigInnatePower();
        // Last table set. Once this returns without throwing, every table field declared above has
        // been replaced by a new instance.
        configInnatePower.LoadFromAssetPath(CONF_PATH_CLIENT_ONLY + "ConfigInnatePower", true);
    }

    /// <summary>
    /// An instance method, but it writes the same static fields as LoadAllConfigLocal. It can
    /// override selected tables after a full local load, or fill just those tables when used alone.
    /// Each matched asset is loaded with LoadFromTextAsset into a fresh instance, and tables with
    /// no matching asset keep their current value. Assets are handled in array order, so if two
    /// share a name the later one wins. An empty array changes nothing. A null array throws at the
    /// Length check, and a null element throws when its name is read.
    /// </summary>
    public void LoadConfigByTextAssets(TextAsset[] _textAsset)
    {
        // Walks the array once and handles each asset on its own. Nothing is returned, and an
        // asset that matches no table raises no error.
        for (int i = 0; i < _textAsset.Length; i++)
        {
            // Type.GetType with a bare name such as "ConfigWeapon" finds only a type with no
            // namespace in the calling assembly or the core library; otherwise it returns null.
            // Null equals none of the typeof values, so such an asset falls through every branch
            // and is ignored. The lookup is repeated in each condition until one matches, so an
            // asset named ConfigInnatePower is looked up through the whole chain before reaching
            // the last branch.
            if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigWeapon))
            {
                // As in LoadAllConfigLocal, the field points at the new empty object before
                // loading into it starts.
                configWeapon = new ConfigWeapon();
                configWeapon.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigEquipment))
            {
                configEquipment = new ConfigEquipment();
                configEquipment.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigCharacter))
            {
                configCharacter = new ConfigCharacter();
                configCharacter.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigCharacterLevel))
            {
                configCharacterLevel = new ConfigCharacterLevel();
                configCharacterLevel.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigUpgradeAbility))
            {
                configUpgradeAbility = new ConfigUpgradeAbility();
                configUpgradeAbility.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigEquipmentUpgrade))
            {
                configEquipmentUpgrade = new ConfigEquipmentUpgrade();
                configEquipmentUpgrade.LoadFromTextAsset(_textAsset[i]);
            }
            else if (_textAsset[i].name.Equals("ConfigTierAndStar"))
            {
                // This table is chosen by comparing the asset name as a string, because its asset
                // is named ConfigTierAndStar. That is not the name of its type, so the type lookup
                // used by the other branches would not match it. The comparison is ordinal and
                // case-sensitive.
                configEquipmentStarAndTierStats = new ConfigEquipmentStarAndTierStats();
                configEquipmentStarAndTierStats.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigAbilityStats))
            {
                configAbilityStats = new ConfigAbilityStats();
                configAbilityStats.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigAccountLevel))
            {
                configAccountLevel = new ConfigAccountLevel();
                configAccountLevel.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigLeagueMatch))
            {
                configLeagueMatch = new ConfigLeagueMatch();
                configLeagueMatch.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigChestShop))
            {
                configChestShop = new ConfigChestShop();
                configChestShop.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigGoldShop))
            {
                configGoldShop = new ConfigGoldShop();
                configGoldShop.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigGemShop))
            {
                configGemShop = new ConfigGemShop();
                configGemShop.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBoosterShop))
            {
                // Matched by the type name, so the asset must be named ConfigBoosterShop; the
                // field name configBooster plays no part.
                configBooster = new ConfigBoosterShop();
                configBooster.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigShield))
            {
                configShield = new ConfigShield();
                configShield.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigDailyDeal))
            {
                configDailyDeal = new ConfigDailyDeal();
                configDailyDeal.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigClan))
            {
                configClan = new ConfigClan();
                configClan.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigOpenChest))
            {
                configOpenChest = new ConfigOpenChest();
                configOpenChest.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBattlePass))
            {
                configBattlePass = new ConfigBattlePass();
                configBattlePass.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBattlePassReward))
            {
                configBattlePassReward = new ConfigBattlePassReward();
                configBattlePassReward.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBonusAttribute))
            {
                configBonusAttribute = new ConfigBonusAttribute();
                configBonusAttribute.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigPVETowerTheLight))
            {
                configPVETowerTheLight = new ConfigPVETowerTheLight();
                configPVETowerTheLight.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigPVEReward))
            {
                configPVEReward = new ConfigPVEReward();
                configPVEReward.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigItemWeight))
            {
                configItemWeight = new ConfigItemWeight();
                configItemWeight.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigMatchmake))
            {
                configMatchmake = new ConfigMatchmake();
                configMatchmake.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTierProduct))
            {
                configTierProduct = new ConfigTierProduct();
                configTierProduct.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTierPack))
            {
                configTierPack = new ConfigTierPack();
                configTierPack.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigSpecialOfferProduct))
            {
                configSpecialOfferProduct = new ConfigSpecialOfferProduct();
                configSpecialOfferProduct.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigSpecialOfferReward))
            {
                configSpecialOfferReward = new ConfigSpecialOfferReward();
                configSpecialOfferReward.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigGlobalSetting))
            {
                configGlobalSetting = new ConfigGlobalSetting();
                configGlobalSetting.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigLevelProduct))
            {
                configLevelProduct = new ConfigLevelProduct();
                configLevelProduct.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigLevelPack))
            {
                configLevelPack = new ConfigLevelPack();
                configLevelPack.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigAbilityUnlock))
            {
                configAbilityUnlock = new ConfigAbilityUnlock();
                configAbilityUnlock.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigPowerRating))
            {
                configPowerRating = new ConfigPowerRating();
                configPowerRating.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigWeaponAnim))
            {
                // Client-only tables are accepted here too. A caller that passes them replaces
                // what LoadAllConfigLocal loaded from the client-only folder.
                configWeaponAnim = new ConfigWeaponAnim();
                configWeaponAnim.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBadNickname))
            {
                // The asset must be named ConfigBadNickname, after the type, even though the field
                // is configBadWord.
                configBadWord = new ConfigBadNickname();
                configBadWord.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialStepData))
            {
                configTutorialStepData = new ConfigTutorialStepData();
                configTutorialStepData.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialStepDataExtension))
            {
                configTutorialStepDataExtension = new ConfigTutorialStepDataExtension();
                configTutorialStepDataExtension.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialMainStep))
            {
                configTutorialMainStep = new ConfigTutorialMainStep();
                configTutorialMainStep.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialBattle))
            {
                configTutorialBattle = new ConfigTutorialBattle();
                configTutorialBattle.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialOpenChest))
            {
                configTutorialOpenChest = new ConfigTutorialOpenChest();
                configTutorialOpenChest.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialBattleReward))
            {
                configTutorialBattleReward = new ConfigTutorialBattleReward();
                configTutorialBattleReward.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialUserProfile))
            {
                configTutorialUserProfile = new ConfigTutorialUserProfile();
                configTutorialUserProfile.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialAbility))
            {
                configTutorialAbility = new ConfigTutorialAbility();
                configTutorialAbility.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialEquipment))
            {
                configTutorialEquipment = new ConfigTutorialEquipment();
                configTutorialEquipment.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialMainUI))
            {
                configTutorialMainUI = new ConfigTutorialMainUI();
                configTutorialMainUI.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigTutorialCharacter))
            {
                configTutorialCharacter = new ConfigTutorialCharacter();
                configTutorialCharacter.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigCountry))
            {
                configCountry = new ConfigCountry();
                configCountry.LoadFromTextAsset(_textAsset[i]);
                
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigBadgeIcon))
            {
                configBadge = new ConfigBadgeIcon();
                configBadge.LoadFromTextAsset(_textAsset[i]);

            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigQualitySetting))
            {
                configQualitySetting = new ConfigQualitySetting();
                configQualitySetting.LoadFromTextAsset(_textAsset[i]);

            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigMaxValueAttributes))
            {
                configMaxValueAttributes = new ConfigMaxValueAttributes();
                configMaxValueAttributes.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigItemUpgrade))
            {
                configItemUpgrade = new ConfigItemUpgrade();
                configItemUpgrade.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigRarityFactorValue))
            {
                configRarityFactorValue = new ConfigRarityFactorValue();
                configRarityFactorValue.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigUpgradeLimit))
            {
                configUpgradeLimit = new ConfigUpgradeLimit();
                configUpgradeLimit.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigOpenAtLevel))
            {
                configOpenAtLevel = new ConfigOpenAtLevel();
                configOpenAtLevel.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigAbilityStatBattle))
            {
                // Replacing this table leaves configAbilityStats as it was, because the two are
                // distinct types matched by distinct asset names.
                configAbilityStatBattle = new ConfigAbilityStatBattle();
                configAbilityStatBattle.LoadFromTextAsset(_textAsset[i]);
            }
            else if (System.Type.GetType(_textAsset[i].name) == typeof(ConfigInnatePower))
            {
                // Final branch. An asset whose name matches none of the conditions, including
                // ConfigEquipmentEnhance, reaches the end of the chain without any field changing.
                configInnatePower = new ConfigInnatePower();
                configInnatePower.LoadFromTextAsset(_textAsset[i]);
            }
        }
    }
}
