/// <summary>
/// Tutorial battle rewards keyed by tutorialBattleIndex, the same key name ConfigTutorialBattle
/// uses. Each record gives gold, exp, a rank point change and notiChest.
/// </summary>
[System.Serializable]
public class ConfigTutorialBattleRewardRecord
{
	public int tutorialBattleIndex;
	public int goldReward;
	public int expReward;
	public int rankPointChanged;
	public int notiChest;
}

public class ConfigTutorialBattleReward : SGConfigDataTable<ConfigTutorialBattleRewardRecord>
{
	public ConfigTutorialBattleReward() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("tutorialBattleIndex");
	}

	public ConfigTutorialBattleRewardRecord GetConfigByTutorialBattleIndex(int _tutorialBattleIndex)
	{
		return this.GetRecordByIndex<int>("tutorialBattleIndex", _tutorialBattleIndex);
	}
}
