/*
 * Shows a player profile dialog, for either the local player or another player looked up by
 * PlayFab id, with tabs for profile, statistics and a friend list. Local data comes from
 * SGPlayersManager.PlayerMe and a read-only user-data entry under the key "COMMON". Another
 * player's data comes from one GetPlayerCombinedInfo call. Both paths build a UserProfileInfo and
 * pass it to LoadUserProfile, which fills the UI. The statistic tab lists the local player's
 * characters and caches the parsed COMMON data in userCommonDataPlayerMe so character details can
 * be shown without another request. Skill prefabs are indexed by id in ListSkill during Init and
 * again whenever that dictionary is found empty.
 */
using PlayFab.ClientModels;
using PlayFab.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

public class PopupUserProfileUI : UIDialog
{
	/// <summary>
	/// Set only in Shown, from Parameter. When non-null, Hidden reopens the dialog it names in
	/// prevDialog instead of restoring the main menu.
	/// </summary>
	private PopupUserProfileParam param;
	//Profile
	[Header("===============PROFILE===============")]
	public Image imageAvatar;
	public Image imageProcessBarExp;
	public Text textPercentLevel;
	public Text textNickName;
	public Text textLevelAccount;
	public Text textClanName;
	public Image imageClan;
	public Text textRankPoint;
	public Image imageIconRank;
	public Text textRank;
	public Text textNumMatch;
	public Text textWinMatch;
	public Text textSesson;
	public Text textNumHero;
	public Text textNumAbility;
	public Text textWinRate;
	public Image imageWinRate;
	public Text textNumCharacterMatch;
	public Image imageIconMostCharacter;
	public List<AbilityProfileItemPrefab> listAbilityProfileItemPrefab;

	/// <summary>
	/// Upper bound for currentSeason when stepping with the season buttons. LoadSeasonInfo ignores
	/// any index the season list cannot hold, so the display only changes for indexes that exist.
	/// </summary>
	[HideInInspector]
	public int maxSeason = 3;
	/// <summary>
	/// Season index passed to LoadSeasonInfo whenever a profile is loaded. It is not reset in
	/// Shown, so it carries over between openings.
	/// </summary>
	[HideInInspector]
	public int currentSeason;
	[HideInInspector]
	public int minSeason = 0;
	/// <summary>
	/// Season list of the profile last passed to LoadUserProfile; the season buttons page through
	/// it.
	/// </summary>
	public List<SeasonProfileInfo> listSeasonInfoCommon;
	/// <summary>
	/// Profile built for another player by GetUserProfileInfoCurrent; a new instance replaces it on
	/// every call.
	/// </summary>
	private UserProfileInfo userProfileInfoCurrent;
	public BaseSkill[] DefaultSkill;
	/// <summary>
	/// Skill prefabs keyed by their id, filled by GetAllSkillData. Profile builders use it to turn
	/// ability ids into icon names and skip ids it lacks.
	/// </summary>
	public Dictionary<int, BaseSkill> ListSkill = new Dictionary<int, BaseSkill>();
	/// <summary>
	/// Parsed COMMON data of the local player, shared by LoadUserProfilePlayerMe and
	/// LoadStatisticCharacterInfo. Once set, LoadStatisticCharacterInfo reuses it and sends no
	/// request.
	/// </summary>
	private UserCommonData userCommonDataPlayerMe;
	public UserProfileRotateModel userProfileRotateModel;

	/// <summary>
	/// Requests account info, profile, statistics and read-only user data, which
	/// GetUserProfileInfoCurrent reads as display name, the named statistics and the COMMON entry.
	/// </summary>
	PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams infoRequestParams = new PlayFab.ClientModels.GetPlayerCombinedInfoRequestParams()
	{
		GetUserAccountInfo = true,
		GetPlayerProfile = true,
		GetPlayerStatistics = true,
		GetUserReadOnlyData = true
	};

	//Statistic

	[Header("===============STATISTIC===============")]
	public PanelUserProfileStatistic panelUserProfileStatistic;
	public GameObject statisticContent;
	public StatisticItemPrefab statisticItemPrefab;
	public GameObject panelCharacter;
	public Text textAverageLevelCharacter;
	public Text textTotalPlayerMatch;
	public Text textTotalWin;
	public Text textTotalSkinUnlock;
	public GameObject panelAbility;
	public Text textAverageLevelAbility;
	public Text textFavoriteAbility;
	public Text textHighestLevelAbility;

	/// <summary>
	/// Statistic page index, kept between minIndexStatistic and maxIndexStatistic by the prev/next
	/// buttons: 0 is the ability page, 1 the character page, matching LoadStatisticByIndex.
	/// </summary>
	[HideInInspector]
	public int currentIndexStatistic = 1;
	[HideInInspector]
	public int maxIndexStatistic = 1;
	[HideInInspector]
	public int minIndexStatistic = 0;

	//Social
	[Header("===============SOCIAL===============")]
	public GameObject socialContent;
	public SocialItemPrefab socialItemPrefab;
	public Toggle toggleProfile;
	public Toggle toggleStatistic;
	public Toggle toggleFriend;

	[HideInInspector]
	public UserProfileInfo userProfileInfoPlayerMe;
	[HideInInspector]
	public UserStatisticInfo userStatisticPlayerMe;
	[HideInInspector]
	public UserSocialInfo userSocialInfoPlayerMe;
	/// <summary>
	/// Plays the switch sound, then rebuilds the local statistic list whenever the profile toggle
	/// is off, whichever other toggle is on.
	/// </summary>
	public void OnToggleChanged()
	{
		SfxController.Sound.TapSwitch();
		if (toggleProfile.isOn)			{}
		else
		{
			LoadUserStatisticPlayerMe();
		}
	}
	
	/// <summary>
	/// Runs the base setup, then indexes the skill prefabs so ability ids can be resolved when the
	/// first profile loads.
	/// </summary>
	public override void Init()
	{
		base.Init();
		GetAllSkillData();
	}

	/// <summary>
	/// Hides the main menu top renders and UserProfileUI while the dialog is open, then loads
	/// either the player named by Parameter or the local player.
	/// </summary>
	public override void Shown()
	{
		base.Shown();

		if (MainMenuUI.instance != null)
		{
			MainMenuUI.instance.ActiveTopRenders(false);
		}

		if (UserProfileUI.instance != null)
		{
			UserProfileUI.instance.gameObject.SetActive(false);
		}

		// Always starts on the profile tab. Param is cleared before reading Parameter so a
		// previous opening's param cannot leak into this one.
		toggleProfile.isOn = true;
		param = null;

		// With a parameter, the dialog shows another player, so the statistic tab is hidden, since
		// it only reads local inventory data.
		if (Parameter != null)
		{
			param = (PopupUserProfileParam) Parameter;
			toggleStatistic.gameObject.SetActive(false);
			LoadUserProfilePlayerByPlayfabId(param.payload);
		}
		else
		{
			toggleStatistic.gameObject.SetActive(true);
			LoadUserProfilePlayerMe();
		}

		UserProfileModelManager.instance?.EnableUserProfileModel();
	}

	/// <summary>
	/// Undoes what Shown did. The main menu and UserProfileUI come back only when there is no
	/// previous dialog to return to.
	/// </summary>
	public override void Hidden()
	{
		base.Hidden();
		UserProfileModelManager.instance?.DisableUserProfileModel();

		// A previous dialog other than None is reopened instead of restoring the main menu views.
		if (param != null && param.prevDialog != UIDialogName.None)
		{
			UIManager.ShowDialog(param.prevDialog);
		}
		else
		{
			MainMenuUI.instance?.ActiveTopRenders(true);
			UserProfileUI.instance?.gameObject.SetActive(true);
		}
	}

	public void InitUserProfile()
	{
		LoadUserProfilePlayerMe();
	}

	public void InitStatistic()
	{
		LoadUserStatisticPlayerMe();
	}

	public void InitFriend()
	{
		LoadUserSocialPlayerMe();
	}

	/// <summary>
	/// Copies every field of the given profile into the UI widgets. It can run more than once for
	/// the same profile; the local path calls it before and after its network reply.
	/// </summary>
	public void LoadUserProfile(UserProfileInfo userProfileInfo)
	{
		// Sprites change only for non-empty icon names, so an empty name keeps whatever sprite the
		// image already had.
		if (userProfileInfo.iconAvatar != string.Empty)
			imageAvatar.sprite = SGResourceManager.GetCharacterIcon(userProfileInfo.iconAvatar);

		// PercentLevel is an integer 0..100; for example 53 gives a fill of 0.53 and the text
		// "53%".
		imageProcessBarExp.fillAmount = (float)userProfileInfo.percentLevel / 100;
		textPercentLevel.text = "" + userProfileInfo.percentLevel + "%";
		textNickName.text = "" + userProfileInfo.nickName;
		textLevelAccount.text = "" + userProfileInfo.levelAccount;

		// An empty clan name shows the localized no-clan text rather than a blank label.
		if (userProfileInfo.clanName == string.Empty)
			textClanName.text = I2.Loc.ScriptLocalization.CLAN_NO_CLAN;
		else
			textClanName.text = "" + userProfileInfo.clanName;

		if (userProfileInfo.clanIcon != string.Empty)
			imageClan.sprite = SGResourceManager.GetCommonIcon(userProfileInfo.clanIcon);

		textRankPoint.text = "" + userProfileInfo.rankPoint;

		// The season block is refreshed only when the profile carries at least one season entry;
		// otherwise the previous rank and match texts stay.
		listSeasonInfoCommon = userProfileInfo.listSessonInfo;
		if (listSeasonInfoCommon != null && listSeasonInfoCommon.Count > 0)
			LoadSeasonInfo(currentSeason);

		textNumHero.text = "" + userProfileInfo.numHero + "/" + userProfileInfo.numMaxHero;
		textNumAbility.text = "" + userProfileInfo.numAbility + "/" + userProfileInfo.numMaxAbility;

		if (userProfileInfo.mostCharacterInfo != null)
		{
			textWinRate.text = I2.Loc.ScriptLocalization.UI_WIN_RATE + ": " + userProfileInfo.mostCharacterInfo.winRate + "%";
			imageWinRate.fillAmount = (float)userProfileInfo.mostCharacterInfo.winRate / 100;
			textNumCharacterMatch.text = I2.Loc.ScriptLocalization.UI_MATCH + ": " + userProfileInfo.mostCharacterInfo.numMatch;
			if (userProfileInfo.mostCharacterInfo.iconName != string.Empty)
				imageIconMostCharacter.sprite = SGResourceManager.GetCharacterIcon(userProfileInfo.mostCharacterInfo.iconName);
		}

		// Fills the fixed set of ability slots from the top of the sorted list. A null list leaves
		// every slot as it was.
		if (userProfileInfo.listAbilityProfileItem != null)
		{
			
			// With 5 abilities and 3 slots, minNum is 3 and the extra abilities are dropped. With
			// 2 abilities and 3 slots, minNum is 2 and the third slot is hidden below.
			int minNum = Mathf.Min(userProfileInfo.listAbilityProfileItem.Count, listAbilityProfileItemPrefab.Count);
			for (int i = 0; i < minNum; i++)
			{
				// A null entry leaves that slot's icon and text as they were.
				if(userProfileInfo.listAbilityProfileItem[i] != null)
				{
					listAbilityProfileItemPrefab[i].imageIconAbility.sprite = SGResourceManager.GetAbilityIcon(userProfileInfo.listAbilityProfileItem[i].iconAbility);
					// Builders mark abilities of another player with level -1, which shows an
					// empty level text here.
					if (userProfileInfo.listAbilityProfileItem[i].level >= 0)
					{
						listAbilityProfileItemPrefab[i].textLevel.text = I2.Loc.ScriptLocalization.UI_LV + "." + userProfileInfo.listAbilityProfileItem[i].level;
					}
					else
					{
						listAbilityProfileItemPrefab[i].textLevel.text = string.Empty;
					}

					listAbilityProfileItemPrefab[i].imageIconAbility.gameObject.SetActive(true);
					listAbilityProfileItemPrefab[i].textLevel.gameObject.SetActive(true);
				}
			}

			// Hides the slots past the end of the ability list so icons from an earlier profile do
			// not remain.
			if (minNum < listAbilityProfileItemPrefab.Count)
			{
				for (int i = minNum; i < listAbilityProfileItemPrefab.Count; i++)
				{
					listAbilityProfileItemPrefab[i].imageIconAbility.gameObject.SetActive(false);
					listAbilityProfileItemPrefab[i].textLevel.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Fills the profile of the local player in two passes. The first pass uses data already held
	/// in SGPlayersManager.PlayerMe. The second runs in the callback of a request for the COMMON
	/// read-only entry and adds character, ability and season data.
	/// </summary>
	public void LoadUserProfilePlayerMe() {
		// The same instance is reused across calls, so the first pass also shows abilities, most
		// played character and seasons from the previous reply until the new one arrives.
		if (userProfileInfoPlayerMe == null)
		{
			userProfileInfoPlayerMe = new UserProfileInfo();
		}

		//Default values
		userProfileInfoPlayerMe.iconAvatar = "";
		// Both icon names are cleared each call, so LoadUserProfile keeps the avatar and clan
		// sprites already on screen.
		userProfileInfoPlayerMe.clanIcon = "";

		// The experience fraction 0..1 becomes a whole percent by truncation, for example 0.537
		// gives 53.
		float pExp = SGPlayersManager.PlayerMe.GetCurrentExpPercent;
		userProfileInfoPlayerMe.percentLevel = (int)(pExp * 100);
		userProfileInfoPlayerMe.nickName = SGPlayersManager.PlayerMe.Nickname;
		userProfileInfoPlayerMe.levelAccount = SGPlayersManager.PlayerMe.Level;

		//Clan Name
		if (SGPlayersManager.PlayerMe.memberMeInfo != null)
		{
			userProfileInfoPlayerMe.clanName = SGPlayersManager.PlayerMe.memberMeInfo.cn;
		}
		else
		{
			userProfileInfoPlayerMe.clanName = string.Empty;
		}

		userProfileInfoPlayerMe.rankPoint = SGPlayersManager.PlayerMe.RankPoint;

		if (SGPlayersManager.PlayerMe.Inventory.listCharacters != null)
		{
			userProfileInfoPlayerMe.numHero = SGPlayersManager.PlayerMe.Inventory.listCharacters.Count;
		}
		if (SGPlayersManager.PlayerMe.Inventory.listAbility != null)
		{
			userProfileInfoPlayerMe.numAbility = SGPlayersManager.PlayerMe.Inventory.listAbility.Count;
		}

		// Maximum counts are the number of records in the character and ability stat configs,
		// shown as owned/max.
		userProfileInfoPlayerMe.numMaxHero = SGConfigManager.configCharacter.Records.Count;
		userProfileInfoPlayerMe.numMaxAbility = SGConfigManager.configAbilityStats.Records.Count;
		// First pass, drawn before the request so the dialog is not empty while loading.
		LoadUserProfile(userProfileInfoPlayerMe);

		//Characters && Abilities
		List<PFAbilityStatistic> abilitiesStat = new List<PFAbilityStatistic>();
		List<PFCharacterStatistic> charactersStat = new List<PFCharacterStatistic>();
		List<string> keyInternal = new List<string>();
		keyInternal.Add("COMMON");
		// The loading overlay is hidden in both the success and the failure callback, including
		// when the reply lacks usable COMMON data.
		UIManager.ShowLoading();
		PlayFab.ClientModels.GetUserDataRequest getUserDataRequest = new PlayFab.ClientModels.GetUserDataRequest()
		{
			PlayFabId = SGPlayersManager.PlayerMe.PlayFabId,
			Keys = keyInternal
		};

		// Asks only for the COMMON key of the local player's read-only data, which holds a JSON
		// UserCommonData object.
		PlayFab.PlayFabClientAPI.GetUserReadOnlyData(getUserDataRequest,
			(PlayFab.ClientModels.GetUserDataResult res) =>
			{
				if (res.Data != null && res.Data.ContainsKey("COMMON"))
				{
					string valueInternal = res.Data["COMMON"].Value;

					if (!string.IsNullOrEmpty(valueInternal))
					{
						UserCommonData userCommonDataInternal = PlayFab.Json.JsonWrapper.DeserializeObject<UserCommonData>(valueInternal);
						if (userCommonDataInternal != null)
						{
							// Caches the parsed data so the statistic tab's character details can
							// reuse it without a second request.
							userCommonDataPlayerMe = userCommonDataInternal;
							abilitiesStat = userCommonDataInternal.abilitiesStat;
							charactersStat = userCommonDataInternal.charactersStat;
							List<CharacterProfileInfo> listCharacterProfile = new List<CharacterProfileInfo>();
							if (charactersStat != null)
							{
								for (int i = 0; i < charactersStat.Count; i++)
								{
									ConfigCharacterRecord character = SGConfigManager.configCharacter.GetCharacterByID(charactersStat[i].id);
									if (character != null)
									{
										CharacterProfileInfo item = new CharacterProfileInfo();
										item.iconName = character.avatar;
										item.numMatch = charactersStat[i].c;
										// Win rate is w over c as a whole percent, truncated; for
										// example w = 3 and c = 4 gives 75.
										item.winRate = (int)((float)charactersStat[i].w / (float)charactersStat[i].c * 100);
										listCharacterProfile.Add(item);
									}
								}
							}
							// ListSkill may still be empty if loading skills failed in Init, so it
							// is retried before the ability ids are resolved.
							if (ListSkill.Count == 0)
							{
								GetAllSkillData();
							}
							List<AbilityProfileItem> listAbilityProfileItem = new List<AbilityProfileItem>();
							if (abilitiesStat != null)
							{
								for (int i = 0; i < abilitiesStat.Count; i++)
								{
									if (ListSkill.ContainsKey(abilitiesStat[i].id))
									{
										AbilityProfileItem item = new AbilityProfileItem();
										item.iconAbility = ListSkill[abilitiesStat[i].id].iconName;
										item.numMatch = abilitiesStat[i].c;

										// Level comes from the local inventory only for abilities
										// the player owns.
										if(SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(abilitiesStat[i].id))
										{
											item.level = SGPlayersManager.PlayerMe.Inventory.listAbility[abilitiesStat[i].id].Level;
										}
										listAbilityProfileItem.Add(item);
									}
								}
							}
							// Orders abilities by numMatch, highest first, so the profile slots
							// show the most used ones.
							SortAbilityProfile(listAbilityProfileItem, 0, listAbilityProfileItem.Count - 1);

							userProfileInfoPlayerMe.listAbilityProfileItem = listAbilityProfileItem;
							userProfileInfoPlayerMe.mostCharacterInfo = FindMostCharacter(listCharacterProfile);

							// The season list always has one entry, built from the local player's
							// total matches, wins and current rank.
							List<SeasonProfileInfo> listSeasonInfo = new List<SeasonProfileInfo>();
							SeasonProfileInfo dataTest = new SeasonProfileInfo();
							dataTest.numMatch = SGPlayersManager.PlayerMe.Property.MatchPlayed;
							dataTest.rank = SGPlayersManager.PlayerMe.Rank;
							dataTest.win = SGPlayersManager.PlayerMe.Property.Win;
							listSeasonInfo.Add(dataTest);
							userProfileInfoPlayerMe.listSessonInfo = listSeasonInfo;

							// Second pass, redrawing the profile with the data from the reply.
							LoadUserProfile(userProfileInfoPlayerMe);
						}
					}
				}
				UIManager.HideLoading();
			},
			(PlayFab.PlayFabError err) =>
			{
				// On failure only the first-pass data stays on screen.
				Debug.Log("GET USER_DATA_COMMON FAILED");
				UIManager.HideLoading();
			});
	}

	/// <summary>
	/// Loads another player's profile by id with one combined request and draws it in the callback.
	/// </summary>
	public void LoadUserProfilePlayerByPlayfabId(string playfabId)
	{
		UIManager.ShowLoading();
		PlayFab.ClientModels.GetPlayerCombinedInfoRequest infoRequest = new PlayFab.ClientModels.GetPlayerCombinedInfoRequest()
		{
			PlayFabId = playfabId,
			InfoRequestParameters = infoRequestParams
		};
	
		// Both callbacks hide the loading overlay that was shown above.
		PlayFab.PlayFabClientAPI.GetPlayerCombinedInfo(infoRequest,
			(PlayFab.ClientModels.GetPlayerCombinedInfoResult res) => {
				GetUserProfileInfoCurrent(res , playfabId);
				UIManager.HideLoading();
			},
			(PlayFab.PlayFabError err) => {
				Debug.LogError(err.GenerateErrorReport());
				UIManager.HideLoading();
			});
	}

	/// <summary>
	/// Draws a profile from a combined-info result already fetched elsewhere, using the PlayFab id
	/// stored in that result.
	/// </summary>
	public void LoadUserProfilePlayerByPlayfabId(PlayFab.ClientModels.GetPlayerCombinedInfoResult dataPayload)
	{
		GetUserProfileInfoCurrent(dataPayload, dataPayload.PlayFabId);
	}

	/// <summary>
	/// Builds userProfileInfoCurrent from a combined-info result by reading the display name, named
	/// statistics and the COMMON entry. LoadUserProfile runs only when COMMON is present and
	/// parses, so a player without it leaves the dialog unchanged.
	/// </summary>
	private void GetUserProfileInfoCurrent(PlayFab.ClientModels.GetPlayerCombinedInfoResult result , string playfabId)
	{
		userProfileInfoCurrent = new UserProfileInfo();
		int exp = 0;
		int rank = 0;

		if(result.InfoResultPayload.PlayerProfile !=null)
		{
			userProfileInfoCurrent.nickName = result.InfoResultPayload.PlayerProfile.DisplayName;
		}
		
		// Each statistic is looked up by its exact name. A missing one keeps the default 0, or the
		// UserProfileInfo default for fields set directly.
		StatisticValue statisticValueExp = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("exp"));
		if (statisticValueExp != null)
		{
			exp = statisticValueExp.Value;
		}

		// The level must be read before the experience percent is computed below, since that step
		// needs it.
		StatisticValue statisticValueLevel = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("level"));
		if (statisticValueLevel != null)
		{
			userProfileInfoCurrent.levelAccount = statisticValueLevel.Value;
		}

		StatisticValue statisticValueRank = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("rank"));
		if (statisticValueRank != null)
		{
			rank = statisticValueRank.Value;
		}

		StatisticValue statisticValueRankPoint = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("rankPoint"));
		if (statisticValueRankPoint != null)
		{
			userProfileInfoCurrent.rankPoint = statisticValueRankPoint.Value;
		}

		int statisticWin = 0;
		StatisticValue statisticWinValue = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("win"));
		if (statisticWinValue != null)
		{
			statisticWin = statisticWinValue.Value;
		}

		int statisticMatchPlayed = 0;
		StatisticValue statisticMatchPlayedValue = result.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("MatchPlayed"));
		if (statisticMatchPlayedValue != null)
		{
			statisticMatchPlayed = statisticMatchPlayedValue.Value;
		}

		//Percent Level
		float percentLevel = GetCurrentExpPercent(exp , userProfileInfoCurrent.levelAccount);
		// For example a fraction of 0.5 becomes a percentLevel of 50.
		userProfileInfoCurrent.percentLevel = (int)(percentLevel * 100);

		//Clan Name
		userProfileInfoCurrent.clanName = string.Empty;
		//Common Data
		if (result.InfoResultPayload.UserReadOnlyData != null && result.InfoResultPayload.UserReadOnlyData.ContainsKey("COMMON"))
		{
			// The clan name stays empty unless COMMON parses and contains clan member info.
			string data = result.InfoResultPayload.UserReadOnlyData["COMMON"].Value;
			if (!string.IsNullOrEmpty(data))
			{
				UserCommonData userCommonData = PlayFab.Json.JsonWrapper.DeserializeObject<UserCommonData>(data);
				if (userCommonData != null && userCommonData.clanMemberInfo != null)
				{
					userProfileInfoCurrent.clanName = userCommonData.clanMemberInfo.cn;
				}
			}
		}
		

		//Number Hero
		userProfileInfoCurrent.numMaxHero = SGConfigManager.configCharacter.Records.Count;
		// Maximum counts come from the local config record counts, the same as for the local
		// player.
		userProfileInfoCurrent.numMaxAbility = SGConfigManager.configAbilityStats.Records.Count;

		//Default
		userProfileInfoCurrent.clanIcon = string.Empty;
		userProfileInfoCurrent.iconAvatar = string.Empty;

		List<PFAbilityStatistic> abilitiesStat = new List<PFAbilityStatistic>();
		List<PFCharacterStatistic> charactersStat = new List<PFCharacterStatistic>();
		// Parses the COMMON entry again to build character, ability and season data, following the
		// same steps as the local path.
		if (result.InfoResultPayload.UserReadOnlyData != null && result.InfoResultPayload.UserReadOnlyData.ContainsKey("COMMON"))
		{
			string valueInternal = result.InfoResultPayload.UserReadOnlyData["COMMON"].Value;

			if (!string.IsNullOrEmpty(valueInternal))
			{
				UserCommonData userCommonDataInternal = PlayFab.Json.JsonWrapper.DeserializeObject<UserCommonData>(valueInternal);
				if(userCommonDataInternal != null)
				{
					abilitiesStat = userCommonDataInternal.abilitiesStat;
					charactersStat = userCommonDataInternal.charactersStat;
					List<CharacterProfileInfo> listCharacterProfile = new List<CharacterProfileInfo>();
					if (charactersStat != null)
					{
						for (int i = 0; i < charactersStat.Count; i++)
						{
							ConfigCharacterRecord character = SGConfigManager.configCharacter.GetCharacterByID(charactersStat[i].id);
							if (character != null)
							{
								CharacterProfileInfo item = new CharacterProfileInfo();
								item.iconName = character.avatar;
								item.numMatch = charactersStat[i].c;
								item.winRate = (int)((float)charactersStat[i].w / (float)charactersStat[i].c * 100);
								listCharacterProfile.Add(item);
							}
						}
					}
					if(ListSkill.Count == 0)
					{
						GetAllSkillData();
					}
					List<AbilityProfileItem> listAbilityProfileItem = new List<AbilityProfileItem>();
					if (abilitiesStat != null)
					{
						for (int i = 0; i < abilitiesStat.Count; i++)
						{
							if (ListSkill.ContainsKey(abilitiesStat[i].id))
							{
								AbilityProfileItem item = new AbilityProfileItem();
								item.iconAbility = ListSkill[abilitiesStat[i].id].iconName;
								// Another player's ability levels are unknown here, so -1 makes
								// LoadUserProfile leave the level text empty.
								item.level = -1;
								item.numMatch = abilitiesStat[i].c;
								listAbilityProfileItem.Add(item);
							}
						}
					}
					

					// An empty list gives r = -1, so the sort returns at once.
					SortAbilityProfile(listAbilityProfileItem, 0, listAbilityProfileItem.Count - 1);

					userProfileInfoCurrent.listAbilityProfileItem = listAbilityProfileItem;
					userProfileInfoCurrent.mostCharacterInfo = FindMostCharacter(listCharacterProfile);

					// Owned counts come from tc and ta of the parsed data, not from a local
					// inventory.
					userProfileInfoCurrent.numHero = userCommonDataInternal.tc;
					userProfileInfoCurrent.numAbility = userCommonDataInternal.ta;


					// One season entry is built from the "MatchPlayed", "win" and "rank"
					// statistics.
					List<SeasonProfileInfo> listSeasonInfo = new List<SeasonProfileInfo>();
					SeasonProfileInfo dataTest = new SeasonProfileInfo();
					dataTest.numMatch = statisticMatchPlayed;
					dataTest.rank = rank;
					dataTest.win = statisticWin;
					listSeasonInfo.Add(dataTest);
					userProfileInfoCurrent.listSessonInfo = listSeasonInfo;

					// The only call that draws the other player's profile.
					LoadUserProfile(userProfileInfoCurrent);
				}
			}
		}
	}

	/// <summary>
	/// Shows one season entry by index. Out-of-range indexes, a missing list or a null entry leave
	/// the display unchanged.
	/// </summary>
	public void LoadSeasonInfo(int index)
	{
		if (listSeasonInfoCommon != null && index >= 0 && index < listSeasonInfoCommon.Count && listSeasonInfoCommon[index] != null)
		{
			// The league config record is looked up by rank and supplies both the rank icon and
			// the localization key of the rank name.
			ConfigLeagueMatchRecord configLeagueMatchRecord = SGConfigManager.configLeagueMatch.GetConfigByRank(listSeasonInfoCommon[index].rank);
			imageIconRank.sprite = SGResourceManager.GetRankIcon(configLeagueMatchRecord.iconRank);
			imageIconRank.gameObject.SetActive(true);

			textRank.text = I2.Loc.LocalizationManager.GetLocalizeWithName(configLeagueMatchRecord.rankName);
			textNumMatch.text = "" + listSeasonInfoCommon[index].numMatch;
			if (textWinMatch != null)
				textWinMatch.text = "" + listSeasonInfoCommon[index].win;
			// The season label is this fixed text whatever the index.
			textSesson.text = "Current Season";
		}
	}

	//Statistic
	public void LoadStatisticCharacter(UserStatisticInfo userStatisticInfo)
	{
		// Removes the items of the previous page before creating one item per character.
		SGGameObjectUtils.ClearAllChild(statisticContent);
		for (int i = 0; i < userStatisticInfo.listCharacterStatisticItem.Count; i++)
		{
			// Each item is a copy of statisticItemPrefab placed under statisticContent and
			// activated after its fields are set.
			GameObject prefab = SGGameObjectUtils.LoadGameObject(statisticContent.transform, statisticItemPrefab.gameObject);
			StatisticItemPrefab statisticItemPrefab1 = prefab.GetComponent<StatisticItemPrefab>();
			if (userStatisticInfo.listCharacterStatisticItem[i].icon != string.Empty)
			{
				statisticItemPrefab1.imageIcon.sprite = SGResourceManager.GetCharacterIcon(userStatisticInfo.listCharacterStatisticItem[i].icon);
				statisticItemPrefab1.imageBorder.sprite = SGResourceManager.GetCommonIcon(userStatisticInfo.listCharacterStatisticItem[i].icon);
			}
			statisticItemPrefab1.textLevel.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + userStatisticInfo.listCharacterStatisticItem[i].level;
			statisticItemPrefab1.itemId = userStatisticInfo.listCharacterStatisticItem[i].itemId;
			// Each item gets its character id and a reference back to this dialog.
			statisticItemPrefab1.popupUserProfileUI = this;
			prefab.SetActive(true);
		}

		// The details panel starts on the first character in the list.
		if (userStatisticInfo.listCharacterStatisticItem.Count > 0)
			LoadStatisticCharacterInfo(userStatisticInfo.listCharacterStatisticItem[0].itemId);
	}

	/// <summary>
	/// Shows details for one character. On the first call the COMMON data is fetched and cached,
	/// and later calls use the cache. If the request fails or the entry is missing or unparsable,
	/// nothing is shown.
	/// </summary>
	public void LoadStatisticCharacterInfo(int characterId)
	{
		// Null until either this method or LoadUserProfilePlayerMe has parsed a COMMON reply.
		if (userCommonDataPlayerMe == null)
		{
			List<string> keyInternal = new List<string>();
			keyInternal.Add("COMMON");
			UIManager.ShowLoading();
			PlayFab.ClientModels.GetUserDataRequest getUserDataRequest = new PlayFab.ClientModels.GetUserDataRequest()
			{
				PlayFabId = SGPlayersManager.PlayerMe.PlayFabId,
				Keys = keyInternal
			};

			PlayFab.PlayFabClientAPI.GetUserReadOnlyData(getUserDataRequest,
				(PlayFab.ClientModels.GetUserDataResult res) =>
				{
					if (res.Data != null && res.Data.ContainsKey("COMMON"))
					{
						string valueInternal = res.Data["COMMON"].Value;

						if (!string.IsNullOrEmpty(valueInternal))
						{
							UserCommonData userCommonDataInternal = PlayFab.Json.JsonWrapper.DeserializeObject<UserCommonData>(valueInternal);
							if (userCommonDataInternal != null)
							{
								userCommonDataPlayerMe = userCommonDataInternal;
								// Runs inside the callback, so details appear only after the
								// reply.
								ShowCharacerInfo(characterId);
							}
						}
					}
					UIManager.HideLoading();
				},
				(PlayFab.PlayFabError err) =>
				{
					Debug.Log("GET USER_DATA_COMMON FAILED");
					UIManager.HideLoading();
				});
		}
		else
		{
			ShowCharacerInfo(characterId);
		}
	}

	/// <summary>
	/// Fills the statistic panel from the character config, the local inventory level and the
	/// cached per-character match data, then asks for the 3D model.
	/// </summary>
	public void ShowCharacerInfo(int characterId)
	{
		ConfigCharacterRecord characterRecord = SGConfigManager.configCharacter.GetCharacterByID(characterId);
		if(characterRecord != null)
		{
			panelUserProfileStatistic.textGrowthMultiPlayer.text = "" + characterRecord.growthMultiplier;
			// The level text is set only if the local inventory holds this character; otherwise
			// the previous value stays.
			PlayerCharacter playerCharacter = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == characterId);
			if(playerCharacter != null)
			{
				panelUserProfileStatistic.textLevel.text = "" + playerCharacter.level;
			}

			// With no per-character statistics, the match texts keep the previous values; with
			// statistics but no entry for this id, they show 0.
			if(userCommonDataPlayerMe.charactersStat != null)
			{
				PFCharacterStatistic pFCharacterStatistic = userCommonDataPlayerMe.charactersStat.Find(r => r.id == characterId);
				if(pFCharacterStatistic != null)
				{
					panelUserProfileStatistic.textNumMatch.text = "" + pFCharacterStatistic.c;
					panelUserProfileStatistic.textNumMatchWin.text = "" + pFCharacterStatistic.w;
				}
				else
				{
					panelUserProfileStatistic.textNumMatch.text = "0";
					panelUserProfileStatistic.textNumMatchWin.text = "0";
				}
			}

			panelUserProfileStatistic.textHp.text = "" + characterRecord.maxHP;
			panelUserProfileStatistic.textDamage.text = "" + characterRecord.atkDamage;
			panelUserProfileStatistic.textAttackSpeed.text = "" + characterRecord.atkSpeed;
			panelUserProfileStatistic.textMoveSpeed.text = "" + characterRecord.movSpeed;
			panelUserProfileStatistic.textCarryWeight.text = "" + characterRecord.carryWeight;

			if(UserProfileModelManager.instance != null)
			{
				// The model manager returns the shown character through a callback, which is
				// handed to the rotate component so it can turn that model.
				UserProfileModelManager.instance.ShowUserProfileModel(characterId , (res) => {
					userProfileRotateModel.character = res;
				});
			}
		}
	}

	public void LoadStatisticAbility(UserStatisticInfo userStatisticInfo)
	{
		// Clears the statistic list like the character page, then shows each ability item with its
		// icon and level.
		SGGameObjectUtils.ClearAllChild(statisticContent);
		for (int i = 0; i < userStatisticInfo.listAbilityStatisticItem.Count; i++)
		{
			GameObject prefab = SGGameObjectUtils.LoadGameObject(statisticContent.transform, statisticItemPrefab.gameObject);
			StatisticItemPrefab statisticItemPrefab1 = prefab.GetComponent<StatisticItemPrefab>();
			if (userStatisticInfo.listAbilityStatisticItem[i].icon != string.Empty)
			{
				statisticItemPrefab1.imageIcon.sprite = SGResourceManager.GetAbilityIcon(userStatisticInfo.listAbilityStatisticItem[i].icon);
			}
			statisticItemPrefab1.textLevel.text = "" + userStatisticInfo.listAbilityStatisticItem[i].level ;
			prefab.SetActive(true);
		}

		// The three summary texts come straight from the info object.
		textAverageLevelAbility.text = "" + userStatisticInfo.averageLevelAbility;
		textFavoriteAbility.text = "" + userStatisticInfo.favoriteAbility;
		textHighestLevelAbility.text = "" + userStatisticInfo.highestLevelAbility;
	}

	/// <summary>
	/// Rebuilds the character statistic list from the local inventory and shows it at once. Each
	/// call replaces the list on the reused UserStatisticInfo.
	/// </summary>
	public void LoadUserStatisticPlayerMe()
	{
		if (userStatisticPlayerMe == null)
		{
			userStatisticPlayerMe = new UserStatisticInfo();
		}

		//Character
		List<StatisticItem> listCharacterStatisticItem = new List<StatisticItem>();
		// A missing player, inventory or character list gives an empty page instead of an
		// exception.
		if (SGPlayersManager.PlayerMe != null && SGPlayersManager.PlayerMe.Inventory != null && SGPlayersManager.PlayerMe.Inventory.listCharacters != null)
		{
			for (int i = 0; i < SGPlayersManager.PlayerMe.Inventory.listCharacters.Count; i++)
			{
				StatisticItem item = new StatisticItem();
				item.itemId = SGPlayersManager.PlayerMe.Inventory.listCharacters[i].id;
				item.level = SGPlayersManager.PlayerMe.Inventory.listCharacters[i].level;
				ConfigCharacterRecord characterConfiguration = SGConfigManager.configCharacter.GetCharacterByID(item.itemId);
				// Characters without a config record keep the default icon value, and
				// LoadStatisticCharacter sets their sprite only when the icon is not empty.
				if (characterConfiguration != null)
				{
					item.icon = characterConfiguration.avatar;
				}
				listCharacterStatisticItem.Add(item);
			}
		}

		userStatisticPlayerMe.listCharacterStatisticItem = listCharacterStatisticItem;
		// Draws the character page and opens the details of its first entry.
		LoadStatisticCharacter(userStatisticPlayerMe);
	}

	/// <summary>
	/// Maps the statistic page index to a page: 0 shows abilities, 1 shows characters, and any
	/// other value or a missing statistic info does nothing.
	/// </summary>
	public void LoadStatisticByIndex(int index)
	{
		if (userStatisticPlayerMe != null)
		{
			//Ability
			if (index == 0)
			{
				LoadStatisticAbility(userStatisticPlayerMe);
			}
			//Character
			else if (index == 1)
			{
				LoadStatisticCharacter(userStatisticPlayerMe);
			}
		}
	}

	//Friend
	public void LoadUserSocial(UserSocialInfo userSocialInfo)
	{
		// Adds one copy of socialItemPrefab under socialContent per entry. Unlike the statistic
		// pages, existing children are not cleared first, so repeated calls add more rows.
		for (int i = 0; i < userSocialInfo.listSocialItem.Count; i++)
		{
			GameObject prefab = SGGameObjectUtils.LoadGameObject(socialContent.transform, socialItemPrefab.gameObject);
			SocialItemPrefab socialItemPrefab1 = prefab.GetComponent<SocialItemPrefab>();
			socialItemPrefab1.textNumSort.text = "" + userSocialInfo.listSocialItem[i].numSort;
			socialItemPrefab1.imageAvatar.sprite = SGResourceManager.GetCharacterIcon(userSocialInfo.listSocialItem[i].iconAvatar);
			socialItemPrefab1.textLevel.text = "" + userSocialInfo.listSocialItem[i].level;
			socialItemPrefab1.textName.text = "" + userSocialInfo.listSocialItem[i].userName;
			socialItemPrefab1.imageIconClan.sprite = SGResourceManager.GetCommonIcon(userSocialInfo.listSocialItem[i].iconClanName);
			socialItemPrefab1.textClanName.text = "" + userSocialInfo.listSocialItem[i].clanName;
			socialItemPrefab1.textRankPoint.text = "" + userSocialInfo.listSocialItem[i].numRankPoint;
			prefab.SetActive(true);
		}
	}

	/// <summary>
	/// Fills the friend tab with five fixed entries that differ only in numSort, then draws them.
	/// </summary>
	public void LoadUserSocialPlayerMe()
	{
		if (userSocialInfoPlayerMe == null)
		{
			userSocialInfoPlayerMe = new UserSocialInfo();
		}

		#region Create Data TO Test
		// The entries are built in order, so numSort runs from 1 to 5 as rows are added.
		List<SocialItem> listSocialItem= new List<SocialItem>();
		SocialItem item = new SocialItem();
		item.numSort = 1;
		item.iconAvatar = "sp_Galen";
		item.level = 5;
		item.userName = "SamplePlayer";
		item.iconClanName = "sp_chest_crystal";
		item.clanName = "Default Clan";
		item.numRankPoint = 199;
		listSocialItem.Add(item);

		item = new SocialItem();
		item.numSort = 2;
		item.iconAvatar = "sp_Galen";
		item.level = 5;
		item.userName = "SamplePlayer";
		item.iconClanName = "sp_chest_crystal";
		item.clanName = "Default Clan";
		item.numRankPoint = 199;
		listSocialItem.Add(item);

		item = new SocialItem();
		item.numSort = 3;
		item.iconAvatar = "sp_Galen";
		item.level = 5;
		item.userName = "SamplePlayer";
		item.iconClanName = "sp_chest_crystal";
		item.clanName = "Default Clan";
		item.numRankPoint = 199;
		listSocialItem.Add(item);

		item = new SocialItem();
		item.numSort = 4;
		item.iconAvatar = "sp_Galen";
		item.level = 5;
		item.userName = "SamplePlayer";
		item.iconClanName = "sp_chest_crystal";
		item.clanName = "Default Clan";
		item.numRankPoint = 199;
		listSocialItem.Add(item);

		item = new SocialItem();
		item.numSort = 5;
		item.iconAvatar = "sp_Galen";
		item.level = 5;
		item.userName = "SamplePlayer";
		item.iconClanName = "sp_chest_crystal";
		item.clanName = "Default Clan";
		item.numRankPoint = 199;
		listSocialItem.Add(item);


		userSocialInfoPlayerMe.listSocialItem = listSocialItem;
		LoadUserSocial(userSocialInfoPlayerMe);
		#endregion
	}

	#region Season
	/// <summary>
	/// Steps the season index down to no lower than minSeason and redraws. The redraw runs even
	/// when the index did not change.
	/// </summary>
	public void OnClickPrevSeason()
	{
		SfxController.Sound.MenuBtnTap();
		if (currentSeason > minSeason)
		{
			currentSeason--;
		}
		LoadSeasonInfo(currentSeason);
	}

	/// <summary>
	/// Steps the season index up to no higher than maxSeason. Indexes past the end of the season
	/// list leave the display unchanged.
	/// </summary>
	public void OnClickNextSeason()
	{
		SfxController.Sound.MenuBtnTap();
		if (currentSeason < maxSeason)
		{
			currentSeason++;
		}
		LoadSeasonInfo(currentSeason);
	}
	#endregion

	#region Find Info
	/// <summary>
	/// Mean level of the items, 0 for a null or empty list; for example levels 2, 4 and 9 give 5.
	/// </summary>
	public float FindAverageLevel(List<StatisticItem> listStatisticItem)
	{
		if (listStatisticItem == null || listStatisticItem.Count == 0)
			return 0;

		float sumLevel = 0;

		for (int i = 0; i < listStatisticItem.Count; i++)
		{
			sumLevel += listStatisticItem[i].level;
		}
		// The sum is a float, so the division keeps fractions; levels 1 and 2 give 1.5.
		return sumLevel / listStatisticItem.Count;
	}

	/// <summary>
	/// Highest level of the items, 0 for a null or empty list; for example levels 2, 9 and 4 give
	/// 9.
	/// </summary>
	public int FindMaxLevel(List<StatisticItem> listStatisticItem)
	{
		if (listStatisticItem == null || listStatisticItem.Count == 0)
			return 0;

		int maxLevel = listStatisticItem[0].level;

		for (int i = 1; i < listStatisticItem.Count; i++)
		{
			if (maxLevel < listStatisticItem[i].level)
			{
				maxLevel = listStatisticItem[i].level;
			}
		}
		return maxLevel;
	}
	#endregion

	#region next/prev for Statistic
	/// <summary>
	/// Unlike the season buttons, the page reloads only when the index actually moves.
	/// </summary>
	public void OnClickPrevStatistic()
	{
		SfxController.Sound.MenuBtnTap();
		if (currentIndexStatistic > minIndexStatistic)
		{
			currentIndexStatistic--;
			LoadStatisticByIndex(currentIndexStatistic);
		}
	}

	public void OnClickNextStatistic()
	{
		SfxController.Sound.MenuBtnTap();
		if (currentIndexStatistic < maxIndexStatistic)
		{
			currentIndexStatistic++;
			LoadStatisticByIndex(currentIndexStatistic);
		}
	}
	#endregion

	/// <summary>
	/// Picks the most played character, breaking ties by the higher win rate. Returns null for an
	/// empty or null list, which LoadUserProfile treats as nothing to show.
	/// </summary>
	private CharacterProfileInfo FindMostCharacter(List<CharacterProfileInfo> listCharacterProfileInfo)
	{
		if (listCharacterProfileInfo == null || listCharacterProfileInfo.Count == 0)
			return null;

		CharacterProfileInfo mostCharacterProfileInfo = listCharacterProfileInfo[0];

		for (int i = 1; i < listCharacterProfileInfo.Count; i++)
		{
			// An item wins only on a strictly greater count, or an equal count with a strictly
			// greater win rate. For counts (5, 60%), (5, 70%) and (3, 90%), the second wins; with
			// full ties the earliest item is kept.
			if (mostCharacterProfileInfo.numMatch < listCharacterProfileInfo[i].numMatch)
			{
				mostCharacterProfileInfo = listCharacterProfileInfo[i];
			}
			else if (mostCharacterProfileInfo.numMatch == listCharacterProfileInfo[i].numMatch)
			{
				if (mostCharacterProfileInfo.winRate < listCharacterProfileInfo[i].winRate)
				{
					mostCharacterProfileInfo = listCharacterProfileInfo[i];
				}
			}
		}

		return mostCharacterProfileInfo;
	}

	/// <summary>
	/// Quicksort by numMatch in descending order between indexes l and r inclusive, around the
	/// middle element.
	/// </summary>
	private void SortAbilityProfile(List<AbilityProfileItem> Data, int l, int r)
	{
		if (l <= r)
		{
			// Trace for counts [2, 5, 3]: the key is 5. Swapping 2 and 5 gives [5, 2, 3], and the
			// right part then gives [5, 3, 2].
			AbilityProfileItem key = Data[(l + r) / 2];
			int i = l, j = r;

			while (i <= j)
			{
				while (Data[i].numMatch > key.numMatch)
					++i;
				while (Data[j].numMatch < key.numMatch)
					--j;
				if (i <= j)
				{
					// Items with equal counts are not swapped, but both indexes still move past
					// them.
					if (Data[i].numMatch != Data[j].numMatch)
					{
						AbilityProfileItem tmp = Data[i];
						Data[i] = Data[j];
						Data[j] = tmp;
					}
					++i;
					--j;
				}
			}
			// Recurses only into parts holding at least two items.
			if (l < j)
				SortAbilityProfile(Data, l, j);
			if (i < r)
				SortAbilityProfile(Data, i, r);
		}
	}

	/// <summary>
	/// Returns how far Exp has moved from the previous level's cumulative XP toward the given
	/// level's, as a fraction 0..1. Returns 0 when the level has no config record.
	/// </summary>
	private float GetCurrentExpPercent(int Exp, int Level)
	{
		float result = 0.0f;

		// cumXP is the cumulative experience needed for a level.
		ConfigAccountLevelRecord cLevel = SGConfigManager.configAccountLevel.GetConfigByLevel(Level);
		if (cLevel != null)
		{
			// For example at level 3, with cumXP 200 at level 2 and 500 at level 3, an Exp of 350
			// gives 150 / 300 = 0.5.
			if (Level > 1)
			{
				ConfigAccountLevelRecord prevLevel = SGConfigManager.configAccountLevel.GetConfigByLevel(Level - 1);
				result = (float)System.Math.Round(((float)(Exp - prevLevel.cumXP) / (float)(cLevel.cumXP - prevLevel.cumXP)), 3);
			}
			else
			{
				// Level 1 measures from zero and rounds to two decimals; higher levels round to
				// three.
				result = (float)System.Math.Round(((float)Exp / (float)cLevel.cumXP), 2);
			}
			// Clamping keeps experience past the level's total at 1 and below the previous total
			// at 0.
			result = Mathf.Clamp01(result);
		}
		return result;
	}

	/// <summary>
	/// Loads every skill prefab, loads each one's default stats and indexes it in ListSkill by id.
	/// </summary>
	private void GetAllSkillData()
	{
		try
		{
			// The prefab array replaces DefaultSkill, but ListSkill is added to, not rebuilt.
			DefaultSkill = SGResourceManager.GetAllSkillsPrefab();
			if (DefaultSkill != null && DefaultSkill.Length > 0)
			{
				for (int i = 0; i < DefaultSkill.Length; i++)
				{
					DefaultSkill[i].LoadStatDefault();
					// Dictionary.Add throws on an id already present, which the catch below turns
					// into a log. Skills added before that point stay in ListSkill.
					ListSkill.Add(DefaultSkill[i].id, DefaultSkill[i]);
				}
			}
		}
		catch
		{
			// Any exception while loading or indexing only logs, leaving ListSkill partly filled
			// or empty. Callers retry when it is empty.
			Debug.LogError("No Load Ability default in AbitilyUI");
		}
	}
}
