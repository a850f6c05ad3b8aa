/*
 * Serializable row of battle pass quest configuration: identity and display text, target and
 * per-match count as doubles, a redirect code and the rewards granted.
 */
using UnityEngine;

[System.Serializable]
public class ConfigBattlePassRecord
{
	public string questID;
	public string questCategory;
	public string questType;
	public string questIcon;
	public string questName;
	public string questDescription;
	public int rewardBattleStars;
	public double questTarget;
	public double questCountInMatch;
	public string questCondition;
	public int questRedirect;
	public int rewardCrypton;
	public int rewardGold;
	public string questNameParam;
	public string questDesParam;
	public int rewardMaterial;
}
