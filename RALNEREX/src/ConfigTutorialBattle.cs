/// <summary>
/// Scripted tutorial battles keyed by tutorialBattleIndex. Each carries HP and cooldown settings
/// plus one JSON string describing both fighters. The two getters parse that same string with
/// JsonUtility and return the player or the enemy side. Unlike the other tutorial tables, a null
/// parse result yields a new empty PlayerBattleDataTutorial instead of null.
/// </summary>
[System.Serializable]
public class ConfigTutorialBattleRecord
{
	public int tutorialBattleIndex;
    public float percentHpCheat;
    public int hpEnemy;
    public bool isSkipCoolDownAbility;
	public string JsonData;
	public PlayerBattleDataTutorial GetPlayerBattleDataTutorial()
	{
		InitBattleTutorial data = UnityEngine.JsonUtility.FromJson<InitBattleTutorial>(JsonData);
		if (data == null) return new PlayerBattleDataTutorial();
		return data.playerData;
	}
    public PlayerBattleDataTutorial GetEnemyBattleDataTutorial()
    {
        // Parses JsonData again rather than reusing the player getter's result, so fetching both
        // sides costs two parses.
        InitBattleTutorial data = UnityEngine.JsonUtility.FromJson<InitBattleTutorial>(JsonData);
        if (data == null) return new PlayerBattleDataTutorial();
        return data.enemyData;
    }
}

public class ConfigTutorialBattle : SGConfigDataTable<ConfigTutorialBattleRecord>
{
	public ConfigTutorialBattle() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("tutorialBattleIndex");
	}

	public ConfigTutorialBattleRecord GetConfigByTutorialBattleIndex(int _tutorialBattleIndex)
	{
		return this.GetRecordByIndex<int>("tutorialBattleIndex", _tutorialBattleIndex);
	}
}
[System.Serializable]
public class InitBattleTutorial
{
    /// <summary>
    /// Both sides share one shape, so the same type serves the player and the enemy.
    /// </summary>
    public PlayerBattleDataTutorial playerData;
    public PlayerBattleDataTutorial enemyData;
}
[System.Serializable]
public class PlayerBattleDataTutorial
{
    public string nickName;
    public int level;
    public int rankPoint;
    public ItemEquippedDataTutorial[] itemEquippedDataTutorials;
}
[System.Serializable]
public class ItemEquippedDataTutorial
{
    public string itemClass;
    public int itemId;
    public int itemLevel;
    public int idChar;
}
