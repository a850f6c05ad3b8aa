/*
 * Holds the settings of one tutorial step and refills them from two config tables keyed by the
 * same step id. LoadConfigTutorialStepData writes the base record's fields first, then the
 * extension record's fields, into one shared TutorialStepData component. A table with no entry for
 * the id is skipped, so the fields it would set keep the previous step's values. Fields typed as
 * enums are cast directly from the config values.
 */
using UnityEngine;

/// <summary>
/// A component that only carries data; TutorialStepManager overwrites its fields in place for each
/// step instead of creating a new one.
/// </summary>
public class TutorialStepData : MonoBehaviour
{
    public TypeStep typeStep;
    public float timeDelay;
    public bool isActiveRaycastBlocker;
    public bool isActiveBGFaded;
    /// <summary>
    /// Used together with isActiveBGFaded; the value comes from the base config's
    /// tutorialBGFadedIndex.
    /// </summary>
    public int tutorialBGFadedIndex;
    public int indexKeyStringID;
    public int lengthKeyStringID;
    public string npcIcon;
    public NPCAnim npcAnim;
    public int customTutorialIndex;
    public TutorialArrowType arrowType;
    public TutorialArrowAnim arrowAnim;
    public bool isRemoveButtonListener;
    public bool isChangeScene;
    public bool isCollectTutorialObj;
    /// <summary>
    /// These three indices come from the step config; by their field names they select records for
    /// the matching ByIndex loaders of TutorialPlayerDataManager.
    /// </summary>
    public int tutorialEquipmentIndex;
    public int tutorialAbilityIndex;
    public int tutorialUserProfileIndex;
    public bool isIntro;
    public bool isEndStep;
    public string tutorialStepName;
    /// <summary>
    /// Kept as a raw string from config; nothing shown here parses it.
    /// </summary>
    public string mutiCustomTutorialIndex;
    /// <summary>
    /// Copied from the config's tutorialId and stepIndex fields, whose names differ from these.
    /// </summary>
    public string tutorialId_Analytics;
    public int stepIndex_Analytics;

    //Data mở rộng
    public bool isLoadScene;
    /// <summary>
    /// Filled from the extension config together with isLoadScene.
    /// </summary>
    public string sceneName;
    public bool isClearEquipment;
    public bool isOpenChest;
    public int chestIndex;
    public bool isOpenTutorialBattle;
    public int tutorialBattleIndex;
    public bool isDelayBattle;
    public bool isStartBattle;
    public bool isUpgradeAbility;
    public int idItemAbilityUpgrade;
    public bool isUpgradeEquipment;
    /// <summary>
    /// Stored as text, the same form the tutorial inventories use as instance-ID keys.
    /// </summary>
    public string instanceIdItemEquipmentUpgrade;
    public bool isDisableInventoryUI;
    public bool isAddChestToSlot;
    public bool isShowPopupChestInfo;
    public bool isUnlockChest;
    public bool isHidePopupChestInfo;
    public bool isRemoveChestSlot;

    /// <summary>
    /// This field and isShowAnimDefeatEnemy are also read from the extension record, as is
    /// tutorialMainUIIndex below.
    /// </summary>
    public bool isStartOnEndBattle;
    public bool isShowAnimDefeatEnemy;
    //Main
    public int tutorialMainUIIndex;
}

public class TutorialStepManager : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before LoadConfigTutorialStepData runs, because that method writes into it
    /// without a null check.
    /// </summary>
    public TutorialStepData tutorialStepDataCurrent;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Looks up the same id in the base and extension tables separately, so a step may have a base
    /// record without an extension record, or the other way round.
    /// </summary>
    public void LoadConfigTutorialStepData(int id)
    {
        ConfigTutorialStepDataRecord config = SGConfigManager.configTutorialStepData.GetConfigById(id);
        if (config != null)
        {
            // typeStep, npcAnim, arrowType and arrowAnim are cast from config values with no check
            // that they name a defined member.
            tutorialStepDataCurrent.typeStep = (TypeStep)config.typeStep;
            tutorialStepDataCurrent.timeDelay = config.timeDelay;
            tutorialStepDataCurrent.isActiveRaycastBlocker = config.isActiveRaycastBlocker;
            // The config fields are named isActiveFaded and isCollectTutorialIndex, not the same
            // as the component fields they fill.
            tutorialStepDataCurrent.isActiveBGFaded = config.isActiveFaded;
            tutorialStepDataCurrent.tutorialBGFadedIndex = config.tutorialBGFadedIndex;
            tutorialStepDataCurrent.indexKeyStringID = config.indexKeyStringID;
            tutorialStepDataCurrent.lengthKeyStringID = config.lengthKeyStringID;
            tutorialStepDataCurrent.npcIcon = config.npcIcon;
            tutorialStepDataCurrent.npcAnim = (NPCAnim)config.npcAnim;
            tutorialStepDataCurrent.customTutorialIndex = config.customTutorialIndex;
            tutorialStepDataCurrent.arrowType = (TutorialArrowType)config.arrowType;
            tutorialStepDataCurrent.arrowAnim = (TutorialArrowAnim)config.arrowAnim;
            tutorialStepDataCurrent.isRemoveButtonListener = config.isRemoveButtonListener;
            tutorialStepDataCurrent.isChangeScene = config.isChangeScene;
            tutorialStepDataCurrent.isCollectTutorialObj = config.isCollectTutorialIndex;
            tutorialStepDataCurrent.tutorialEquipmentIndex = config.tutorialEquipmentIndex;
            tutorialStepDataCurrent.tutorialAbilityIndex = config.tutorialAbilityIndex;
            tutorialStepDataCurrent.tutorialUserProfileIndex = config.tutorialUserProfileIndex;
            tutorialStepDataCurrent.isIntro = config.isIntro;
            tutorialStepDataCurrent.isEndStep = config.isEndStep;
            tutorialStepDataCurrent.tutorialStepName = config.tutorialStepName;
            tutorialStepDataCurrent.mutiCustomTutorialIndex = config.mutiCustomTutorialIndex;
            tutorialStepDataCurrent.tutorialId_Analytics = config.tutorialId;
            tutorialStepDataCurrent.stepIndex_Analytics = config.stepIndex;
        }

        // Runs even when the base record was missing, so a step can take only its extension
        // fields.
        ConfigTutorialStepDataExtensionRecord configExtension = SGConfigManager.configTutorialStepDataExtension.GetConfigById(id);
        if (configExtension != null)
        {
            tutorialStepDataCurrent.isLoadScene = configExtension.isLoadScene;
            tutorialStepDataCurrent.sceneName = configExtension.sceneName;
            tutorialStepDataCurrent.isClearEquipment = configExtension.isClearEquipment;
            tutorialStepDataCurrent.isOpenChest = configExtension.isOpenChest;
            tutorialStepDataCurrent.chestIndex = configExtension.chestIndex;
            tutorialStepDataCurrent.isOpenTutorialBattle = configExtension.isOpenTutorialBattle;
            tutorialStepDataCurrent.tutorialBattleIndex = configExtension.tutorialBattleIndex;
            tutorialStepDataCurrent.isDelayBattle = configExtension.isDelayBattle;
            tutorialStepDataCurrent.isStartBattle = configExtension.isStartBattle;
            tutorialStepDataCurrent.isUpgradeAbility = configExtension.isUpgradeAbility;
            tutorialStepDataCurrent.idItemAbilityUpgrade = configExtension.idItemAbilityUpgrade;
            tutorialStepDataCurrent.isUpgradeEquipment = configExtension.isUpgradeEquipment;
            tutorialStepDataCurrent.instanceIdItemEquipmentUpgrade = configExtension.instanceIdItemEquipmentUpgrade;
            tutorialStepDataCurrent.isDisableInventoryUI = configExtension.isDisableInventoryUI;
            tutorialStepDataCurrent.isAddChestToSlot = configExtension.isAddChestToSlot;
            tutorialStepDataCurrent.isShowPopupChestInfo = configExtension.isShowPopupChestInfo;
            tutorialStepDataCurrent.isUnlockChest = configExtension.isUnlockChest;
            tutorialStepDataCurrent.isHidePopupChestInfo = configExtension.isHidePopupChestInfo;
            tutorialStepDataCurrent.isRemoveChestSlot = configExtension.isRemoveChestSlot;
            tutorialStepDataCurrent.isStartOnEndBattle = configExtension.isStartOnEndBattle;
            tutorialStepDataCurrent.isShowAnimDefeatEnemy = configExtension.isShowAnimDefeatEnemy;

            //Main
            tutorialStepDataCurrent.tutorialMainUIIndex = configExtension.tutorialMainUIIndex;
        }
    }
}
