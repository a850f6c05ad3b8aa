/*
 * A flat table of tutorial step settings, one record per id, covering delays, blockers and fades,
 * NPC display and arrows. It also has int fields named after the equipment, ability and user
 * profile tutorial tables. Besides lookup by id, GetAllConfig hands back the base table's Records
 * for callers that walk every step.
 */
using System.Collections.Generic;
[System.Serializable]
public class ConfigTutorialStepDataRecord
{
    public int id;
    public int typeStep;
    public float timeDelay;
    public bool isActiveRaycastBlocker;
    public bool isActiveFaded;
    public int tutorialBGFadedIndex;
    public int indexKeyStringID;
    public int lengthKeyStringID;
    public string npcIcon;
    public int npcAnim;
    public int customTutorialIndex;
    public int arrowType;
    public int arrowAnim;
    public bool isRemoveButtonListener;
    public bool isChangeScene;
    public bool isCollectTutorialIndex;
    public int tutorialEquipmentIndex;
    public int tutorialAbilityIndex;
    public int tutorialUserProfileIndex;
    public bool isIntro;
    public bool isEndStep;
    public string mutiCustomTutorialIndex;
    public string tutorialStepName;
    public string tutorialId;
    public int stepIndex;
    public string note;
}

public class ConfigTutorialStepData : SGConfigDataTable<ConfigTutorialStepDataRecord>
{
	public ConfigTutorialStepData() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigTutorialStepDataRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
    public List<ConfigTutorialStepDataRecord> GetAllConfig()
    {
        // Returns the Records property directly rather than building a new list.
        return Records;
    }
}
