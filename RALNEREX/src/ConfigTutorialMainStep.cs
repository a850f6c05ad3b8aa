/// <summary>
/// Named tutorial main steps keyed by id, each carrying a stepTutorialIndex. The id index built by
/// RebuildIndex backs GetConfigById.
/// </summary>
[System.Serializable]
public class ConfigTutorialMainStepRecord
{
	public int id;
	public int stepTutorialIndex;
	public string tutorialMainStepName;
}

public class ConfigTutorialMainStep : SGConfigDataTable<ConfigTutorialMainStepRecord>
{
	public ConfigTutorialMainStep() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigTutorialMainStepRecord GetConfigById(int _id)
	{
		return this.GetRecordByIndex<int>("id", _id);
	}
}
