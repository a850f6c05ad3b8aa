/// <summary>
/// Extra per-step actions keyed by id. Most are on/off flags, and some are paired with a parameter
/// such as chestIndex, tutorialBattleIndex, idItemAbilityUpgrade or instanceIdItemEquipmentUpgrade.
/// The class only stores and looks up these values; nothing here acts on them. tutorialBattleIndex
/// shares its name with the key of ConfigTutorialBattle.
/// </summary>
[System.Serializable]
public class ConfigTutorialStepDataExtensionRecord
{
	public int id;
	public bool isLoadScene;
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
	public string instanceIdItemEquipmentUpgrade;
	public bool isDisableInventoryUI;
	public bool isAddChestToSlot;
	public bool isShowPopupChestInfo;
	public bool isUnlockChest;
	public bool isHidePopupChestInfo;
	public bool isRemoveChestSlot;
	public bool isStartOnEndBattle;
    public bool isShowAnimDefeatEnemy;
    public int tutorialMainUIIndex;
    public string note;
}

public class ConfigTutorialStepDataExtension : SGConfigDataTable<ConfigTutorialStepDataExtensionRecord>
{
	public ConfigTutorialStepDataExtension() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigTutorialStepDataExtensionRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
