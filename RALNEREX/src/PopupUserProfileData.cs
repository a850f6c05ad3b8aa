/*
 * Plain data holders for a user profile view: account summary, per-season and most-played
 * character info, statistics, and a social list of other users. The classes hold no logic and only
 * group fields; the list-valued fields start as empty lists, so a new instance can have items
 * added without a null check.
 */
using System.Collections.Generic;


public class UserProfileInfo
{
	public string iconAvatar;
	public int percentLevel;
	public string nickName;
	public int levelAccount;
	public string clanName;
	public string clanIcon;
	public int rankPoint;
	public int numHero;
	public int numMaxHero;
	public int numAbility;
	public int numMaxAbility;

	public CharacterProfileInfo mostCharacterInfo;
	/// <summary>
	/// Starts empty rather than null.
	/// </summary>
	public List<SeasonProfileInfo> listSessonInfo = new List<SeasonProfileInfo>();
	public List<AbilityProfileItem> listAbilityProfileItem = new List<AbilityProfileItem>();
}

public class UserStatisticInfo
{
	public float averageLevelOfCharacter;
	public int totalMatch;
	public int totalWin;
	public int totalSkillUnlock;
	public float averageLevelAbility;
	public string favoriteAbility;
	public int highestLevelAbility;

	/// <summary>
	/// Both statistic lists start empty.
	/// </summary>
	public List<StatisticItem> listCharacterStatisticItem = new List<StatisticItem>();
	public List<StatisticItem> listAbilityStatisticItem = new List<StatisticItem>();
}

public class UserSocialInfo
{
	public List<SocialItem> listSocialItem = new List<SocialItem>();
}

public class SeasonProfileInfo
{
	public int rank;
	public int numMatch;
	public int win;
}

public class CharacterProfileInfo
{
	public string iconName;
	public int winRate;
	public int numMatch;
}

public class AbilityProfileItem
{
	public string iconAbility;
	public int level;
	public int numMatch;
}

public class StatisticItem
{
	public int itemId;
	public string icon;
	public int level;
}

public class SocialItem
{
	public int numSort;
	public string iconAvatar;
	public int level;
	public string userName;
	public string iconClanName;
	public string clanName;
	public int numRankPoint;
}
