/*
 * Backs the settings dialog. Awake reads stored preferences from PlayerPrefs into paired on/off
 * toggles and then attaches listeners. Each handler plays a tap sound, writes the new value back
 * and applies it to audio volume, frame rate, quality level or language. The account section links
 * a Facebook login to PlayFab; when that Facebook account is already claimed, it logs into the
 * claimed account and offers a chooser dialog. It also signs in to or out of Google Play Games. A
 * nickname change is checked locally and then sent as one guarded request, and Shown and Hidden
 * hide and restore the main menu's top renders.
 */
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PopupSetting : UIDialog
{
	/// <summary>
	/// Within this class, only the array's Length (4) is read, by OnClickGraphic, to wrap the
	/// quality index back to 0.
	/// </summary>
	string[] graphicOptions = new string[] { ScriptLocalization.UI_LOW, ScriptLocalization.UI_MEDIUM, ScriptLocalization.UI_HIGH, ScriptLocalization.UI_ULTRA };
	/// <summary>
	/// Quality index where 0 to 3 select Low, Medium, High and Ultra; it is persisted under
	/// "QualitySetting".
	/// </summary>
	private int currentGraphicOptions = 0;

	public Transform changeName;
	public GameObject panelChangeName;
	public Toggle Tog_Sound;
	public Toggle Tog_Sound_Off;
	public Toggle Tog_Music;
	public Toggle Tog_Music_Off;
	public Toggle Tog_FrameRate;
	public Toggle Tog_FrameRate_Off;
	public Toggle Tog_DropdownNoti;
	public Toggle Tog_DropdownNoti_Off;
	public Toggle toggleLow;
	public Toggle toggleMedium;
	public Toggle toggleHigh;
	public Toggle toggleUltra;
	public Toggle toggleFacebook;
	public Toggle toggleFacebook_Off;
	public Toggle toggleGPGS;
	public Toggle toggleGPGS_Off;
	public Toggle toggleOption;
	public Toggle toggleAccount;
	public Toggle toggleInfo;
	public Toggle toggleLanguage;
	public InputField Txt_ChangeName;

	public GameObject googlePlayObj;
	public GameObject changeNicknameObj;
	public GameObject popupCredits;
	public GameObject notiAndroidGO;
	public GameObject notiIOSGO;
	public GameObject groupLanguage;

	private bool changingNickname = false;

	void Awake()
	{
		// "Sound" is a float flag where any value above 0 means on and exactly 0 means off; a
		// missing key reads as 1, so sound starts on.
		Tog_Sound.isOn = PlayerPrefs.GetFloat("Sound", 1f) > 0;
		Tog_Sound_Off.isOn = PlayerPrefs.GetFloat("Sound", 1f) == 0;

		Tog_Music.isOn = PlayerPrefs.GetFloat("Music", 1f) > 0;
		Tog_Music_Off.isOn = PlayerPrefs.GetFloat("Music", 1f) == 0;

		// GetInt returns 0 for a missing key, so the frame-rate cap starts off; a stored 1 means
		// the 30 fps cap from OnChangeFrameRate.
		Tog_FrameRate.isOn = PlayerPrefs.GetInt("FrameRate") == 1;
		Tog_FrameRate_Off.isOn = PlayerPrefs.GetInt("FrameRate") == 0;

		// This flag is stored inverted: 0 means the notification is on, so a missing key shows it
		// as enabled.
		Tog_DropdownNoti.isOn = PlayerPrefs.GetInt("DropdownNoti") == 0;
		Tog_DropdownNoti_Off.isOn = PlayerPrefs.GetInt("DropdownNoti") == 1;

		currentGraphicOptions = PlayerPrefs.GetInt("QualitySetting", 0);

		toggleLow.isOn = currentGraphicOptions == 0;
		toggleMedium.isOn = currentGraphicOptions == 1;
		toggleHigh.isOn = currentGraphicOptions == 2;
		// A stored 4 also selects Ultra. Any other value outside 0 to 4 leaves all four quality
		// toggles off.
		toggleUltra.isOn = currentGraphicOptions == 3 || currentGraphicOptions == 4;

		// These two pairs reflect the live sign-in state of each service rather than a stored
		// preference.
		toggleGPGS.isOn = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
		toggleGPGS_Off.isOn = !GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
		toggleFacebook.isOn = ManualSingletonMono<SGFacebookAPI>.Instance.IsLogged();
		toggleFacebook_Off.isOn = !ManualSingletonMono<SGFacebookAPI>.Instance.IsLogged();

		// Listeners are attached only after every initial isOn is set, so loading the saved state
		// does not run the handlers, replay tap sounds or rewrite PlayerPrefs. Only the "on"
		// member of each pair gets a listener, and its handler receives false when that toggle is
		// switched off.
		SetToggleLanguage();
		Tog_Sound.onValueChanged.AddListener((bool a) => { OnChangeSound(Tog_Sound.isOn); });
		Tog_Music.onValueChanged.AddListener((bool a) => { OnChangeMusic(Tog_Music.isOn); });
		Tog_FrameRate.onValueChanged.AddListener((bool a) => { OnChangeFrameRate(Tog_FrameRate.isOn); });
		Tog_DropdownNoti.onValueChanged.AddListener((bool a) => { OnChangeDropdownNotification(Tog_DropdownNoti.isOn); });
		toggleLow.onValueChanged.AddListener((bool a) => { OnChangedGraphicLow(toggleLow.isOn); });
		toggleMedium.onValueChanged.AddListener((bool a) => { OnChangedGraphicMedium(toggleMedium.isOn); });
		toggleHigh.onValueChanged.AddListener((bool a) => { OnChangedGraphicHigh(toggleHigh.isOn); });
		toggleUltra.onValueChanged.AddListener((bool a) => { OnChangedGraphicUltra(toggleUltra.isOn); });
		toggleFacebook.onValueChanged.AddListener((bool a) => { OnChangedFacebook(toggleFacebook.isOn); });
		toggleGPGS.onValueChanged.AddListener((bool a) => { OnChangedGPGS(toggleGPGS.isOn); });
		// All four tab toggles share one handler, which plays the switch sound only for a toggle
		// that turns on.
		toggleOption.onValueChanged.AddListener((bool a) => { OnTabSwitch(toggleOption.isOn); });
		toggleAccount.onValueChanged.AddListener((bool a) => { OnTabSwitch(toggleAccount.isOn); });
		toggleInfo.onValueChanged.AddListener((bool a) => { OnTabSwitch(toggleInfo.isOn); });
		toggleLanguage.onValueChanged.AddListener((bool a) => { OnTabSwitch(toggleLanguage.isOn); });
	}

	public override void Shown()
	{
		base.Shown();
		// The top renders are touched only when a MainMenuUI instance exists.
		if(MainMenuUI.instance != null)
		{
			MainMenuUI.instance.ActiveTopRenders(false);
		}
	}

	public override void Hidden()
	{
		base.Hidden();
		if(MainMenuUI.instance != null)
		{
			MainMenuUI.instance.ActiveTopRenders(true);
		}
	}

	void OnChangeSound(bool isOn)
	{
		SfxController.Sound.MenuBtnTap();

		// Turning sound on restores the volume from "SoundValue" (default 0.5). Turning it off
		// defers muting by 0.5 s through DelayStopSound, while the "Sound" flag is written at once
		// either way.
		if (isOn)
			SfxController.Sound.audiosource.volume = isOn ? PlayerPrefs.GetFloat("SoundValue", 0.5f) : 0;
		else
			StartCoroutine(DelayStopSound(0.5f));

		PlayerPrefs.SetFloat("Sound", isOn ? 1 : 0);
	}

	/// <summary>
	/// Runs as a coroutine on this component and sets the effects volume to 0 after the wait,
	/// whatever the toggle state is by then.
	/// </summary>
	IEnumerator DelayStopSound(float time)
	{
		yield return new WaitForSeconds(time);
		SfxController.Sound.audiosource.volume = 0;
	}

	void OnChangeMusic(bool isOn)
	{
		SfxController.Sound.MenuBtnTap();
		PlayerPrefs.SetFloat("Music", isOn ? 1 : 0);
		// The music volume comes back from "MusicValue" (default 0.5) when on and is set to 0 when
		// off.
		MusicController.Music.audiosource.volume = isOn ? PlayerPrefs.GetFloat("MusicValue", 0.5f) : 0;
	}

	void OnChangeFrameRate(bool isOn)
	{
		SfxController.Sound.MenuBtnTap();
		PlayerPrefs.SetInt("FrameRate", isOn ? 1 : 0);
		// On caps rendering at 30 fps and off sets 60, matching the 1/0 value stored just above.
		Application.targetFrameRate = isOn ? 30 : 60;
	}

	void OnChangeDropdownNotification(bool isOn)
	{
		SfxController.Sound.MenuBtnTap();
		// On writes 0 and off writes 1, the inverse encoding that Awake reads back.
		PlayerPrefs.SetInt("DropdownNoti", isOn ? 0 : 1);
	}

	void OnChangedFacebook(bool isConnected)
	{
		SfxController.Sound.MenuBtnTap();

		if (!isConnected)
		{
			ManualSingletonMono<SGFacebookAPI>.Instance.Logout();
		}
		else
		{
			// After login, the off toggle mirrors failure. On success, the access token is linked
			// to the current PlayFab player.
			ManualSingletonMono<SGFacebookAPI>.Instance.Login((bool success) =>
			{
				toggleFacebook_Off.isOn = !success;
				if (success)
				{
					PFAuthManager.LinkFacebookAccount(
						ManualSingletonMono<SGFacebookAPI>.Instance.accessToken,
						() =>
						{
							Debug.Log("LinkFacebookAccount success");
						},
						(PlayFabError err) =>
						{
							// Only the "already claimed" link error is handled. It means another
							// PlayFab account owns this Facebook login, so that account is fetched
							// by logging in with the same token, and every other error is dropped.
							if (err.Error != PlayFabErrorCode.LinkedAccountAlreadyClaimed)
								return;

							PFAuthManager.LoginWithFacebook(
								ManualSingletonMono<SGFacebookAPI>.Instance.accessToken,
								(LoginResult res) =>
								{
									// With no profile in the payload, the name is empty, and the
									// check below then opens no chooser.
									var displayName = res.InfoResultPayload.PlayerProfile != null ? res.InfoResultPayload.PlayerProfile.DisplayName : string.Empty;
									// The chooser opens only when the claimed account differs from
									// the current player and has a display name.
									if (!res.PlayFabId.Equals(SGPlayersManager.PlayerMe.PlayFabId) && !string.IsNullOrEmpty(displayName))
									{
										var playFabId = res.PlayFabId;
										var name = displayName;
										var level = 1;
										// Missing statistics fall back to level 1 and rank 0. For
										// example, a payload holding only a "level" of 7 yields
										// level 7 and rank 0.
										var resLevel = res.InfoResultPayload.PlayerStatistics.Find((StatisticValue r) => { return r.StatisticName.Equals("level"); });
										if (resLevel != null)
										{
											level = resLevel.Value;
										}
										var rank = 0;
										var resRank = res.InfoResultPayload.PlayerStatistics.Find((StatisticValue r) => { return r.StatisticName.Equals("rank"); });
										if (resRank != null)
										{
											rank = resRank.Value;
										}

										var info = new ChooseAccountInfo()
										{
											playFabId = playFabId,
											displayName = name,
											level = level,
											rank = rank,
											authType = GameAuthType.FACEBOOK,
											payload = res.InfoResultPayload,
										};

										UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.PopupLogin_DuplicatedProfile, info);
										// The cancel event is reached through the type, so
										// removing before adding keeps exactly one subscription
										// however many times this path runs.
										PopupChooseAccount.OnCancelChoose -= PopupChooseAccount_OnCancelChooseFB;
										PopupChooseAccount.OnCancelChoose += PopupChooseAccount_OnCancelChooseFB;
									}
								},
								(PlayFabError e) =>
								{
								}
							);
						}
					);
				}
			});
		}
	}

	/// <summary>
	/// Cancelling the chooser undoes the Facebook login and shows the off state again.
	/// </summary>
	void PopupChooseAccount_OnCancelChooseFB()
	{
		ManualSingletonMono<SGFacebookAPI>.Instance.Logout();
		toggleFacebook_Off.isOn = true;
	}

	float currTimeCheckGPGS = 0;
	void OnChangedGPGS(bool isConnected)
	{
		SfxController.Sound.MenuBtnTap();

		if (!isConnected)
		{
			// Signing out stores 1 under "IgnoreGPGS_2", and connecting stores 0 there and 0 under
			// "UseLoginUID" before the connect starts.
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			PlayerPrefs.SetInt("IgnoreGPGS_2", 1);
			toggleGPGS_Off.isOn = true;
		}
		else
		{
			PlayerPrefs.SetInt("IgnoreGPGS_2", 0);
			PlayerPrefs.SetInt("UseLoginUID", 0);
			ManualSingletonMono<GPGSUtils>.Instance.Connect((bool success) =>
			{
				// Both toggles are set from the connect result, so a failed connect flips the UI
				// back to off.
				toggleGPGS.isOn = success;
				toggleGPGS_Off.isOn = !success;
			});
		}
	}

	void OnTabSwitch(bool isOn)
	{
		if (isOn)
			SfxController.Sound.TapSwitch();
	}

	void OnChangedGraphicLow(bool isOn)
	{
		// A toggle being switched off is ignored, so only the newly selected quality level
		// persists its index and applies it through QualitySettingMenu.
		if (!isOn)
			return;
		SfxController.Sound.MenuBtnTap();
		currentGraphicOptions = 0;
		PlayerPrefs.SetInt("QualitySetting", currentGraphicOptions);
		QualitySettingMenu.qualitySettingMenu.SetQualitySetting(currentGraphicOptions);
	}

	void OnChangedGraphicMedium(bool isOn)
	{
		if (!isOn)
			return;
		SfxController.Sound.MenuBtnTap();
		currentGraphicOptions = 1;
		PlayerPrefs.SetInt("QualitySetting", currentGraphicOptions);
		QualitySettingMenu.qualitySettingMenu.SetQualitySetting(currentGraphicOptions);
	}

	void OnChangedGraphicHigh(bool isOn)
	{
		if (!isOn)
			return;
		SfxController.Sound.MenuBtnTap();
		currentGraphicOptions = 2;
		PlayerPrefs.SetInt("QualitySetting", currentGraphicOptions);
		QualitySettingMenu.qualitySettingMenu.SetQualitySetting(currentGraphicOptions);
	}

	void OnChangedGraphicUltra(bool isOn)
	{
		if (!isOn)
			return;
		SfxController.Sound.MenuBtnTap();
		currentGraphicOptions = 3;
		PlayerPrefs.SetInt("QualitySetting", currentGraphicOptions);
		QualitySettingMenu.qualitySettingMenu.SetQualitySetting(currentGraphicOptions);
	}

	void OnChangeNickname()
	{
		SfxController.Sound.MenuBtnTap();
		// This guard blocks a second request while one is in flight. Every outcome of the request
		// clears it.
		if (changingNickname)
			return;
		// The checks run in order: non-empty, length 3 to 16 inclusive, no space, different from
		// the current nickname, then no configured bad word.
		if (string.IsNullOrEmpty(Txt_ChangeName.text))
		{
			UIManager.ShowMessage("Please input nickname!");
			return;
		}
		else if (Txt_ChangeName.text.Length < 3 || Txt_ChangeName.text.Length > 16)
		{
			UIManager.ShowMessage("Length nickname between 3 and 16");
			return;
		}
		else if (Txt_ChangeName.text.Contains(" "))
		{
			UIManager.ShowMessage("Nickname Contains Blank Space");
			return;
		}
		else if (SGPlayersManager.PlayerMe.Nickname.Equals(Txt_ChangeName.text))
		{
			UIManager.ShowMessage("Same old nickname");
			return;
		}
		else
		{
			for (int i = 0; i < SGConfigManager.configBadWord.Records.Count; i++)
			{
				string badWord = SGConfigManager.configBadWord.Records[i].word;
				// Bad words are compared with their spaces removed and without case. For example,
				// a configured "a b" becomes "ab" and matches the nickname "xABy".
				badWord = badWord.Replace(" ", string.Empty).ToLower();
				if (Txt_ChangeName.text.ToLower().Contains(badWord))
				{
					UIManager.ShowMessage("Nickname contains bad words");
					return;
				}
			}
		}
		// The guard and the loading overlay are set only after every local check passes, just
		// before the request is sent.
		changingNickname = true;
		UIManager.ShowLoading();
		ManualSingletonMono<SGUNet>.Instance.Request(new ChangeNameRequest(Txt_ChangeName.text), (ChangeNameResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
		{
			switch (state)
			{
				case SGURequestUnit.State.Completed:
					// The loading overlay is hidden on Completed, Timeout and LostConnection.
					UIManager.HideLoading();
					if (res.ErrorCode == ErrorCode.DONE)
					{
						changingNickname = false;
						// The message callback refreshes the profile UI if present and closes the
						// nickname object.
						UIManager.ShowMessage("Change nickname success!", (MessageBox.DialogResult cb) =>
						{
							if (UserProfileUI.instance != null)
							{
								UserProfileUI.instance.UpdateUserInfo();
							}
							changeNicknameObj.SetActive(false);
							return true;
						});
					}
					else
					{
						changingNickname = false;
						ServerErrorHandler.HandleError(res.ErrorCode);
					}
					break;
				case SGURequestUnit.State.Timeout:
					changingNickname = false;
					UIManager.HideLoading();
					break;
				case SGURequestUnit.State.LostConnection:
					changingNickname = false;
					UIManager.HideLoading();
					break;
			}
		});
	}

	public void OnChangedLanguage()
	{
		// Each child of groupLanguage must carry both a Toggle and a SetLanguage. The first child
		// whose toggle is on is applied, and if none is on, nothing changes.
		for (int i = 0; i < groupLanguage.transform.childCount; i++)
		{
			if (groupLanguage.transform.GetChild(i).GetComponent<Toggle>().isOn)
			{
				Debug.Log(groupLanguage.transform.GetChild(i).name);
				groupLanguage.transform.GetChild(i).GetComponent<SetLanguage>().ApplyLanguage();
				return;
			}
		}
	}

	public void OnClickLanguage()
	{
		SfxController.Sound.MenuBtnTap();
	}

	public void OnClickCredit()
	{
		SfxController.Sound.MenuBtnTap();
		popupCredits.SetActive(true);
	}

	public void OnClickTermOfService()
	{
		SfxController.Sound.MenuBtnTap();
		Application.OpenURL("https://game.example/page/terms-of-use");
	}

	public void OnClickPrivacyPolice()
	{
		SfxController.Sound.MenuBtnTap();
		Application.OpenURL("https://game.example/page/privacy-policy");
	}

	/// <summary>
	/// Advances the quality index and wraps it with modulo 4. For example, from 3 it goes to 4 % 4
	/// = 0, which is Low.
	/// </summary>
	public void OnClickGraphic()
	{
		SfxController.Sound.MenuBtnTap();
		currentGraphicOptions += 1;
		currentGraphicOptions %= graphicOptions.Length;
		PlayerPrefs.SetInt("QualitySetting", currentGraphicOptions);
		QualitySettingMenu.qualitySettingMenu.SetQualitySetting(currentGraphicOptions);
	}

	public void OnClickedChangeName()
	{
		SfxController.Sound.MenuBtnTap();
		// The minimum level comes from the ChangeName field of config record 0, and a player who
		// has changed their name at least once is refused.
		if (SGPlayersManager.PlayerMe.Level < SGConfigManager.configOpenAtLevel.GetConfigById(0).ChangeName)
		{
			UISingleton<UIManager>.Instance.AddFloatingText(string.Format(ScriptLocalization.UI_LEVEL_REQUIRED, SGConfigManager.configOpenAtLevel.GetConfigById(0).ChangeName), changeName);
			return;
		}
		if(SGPlayersManager.PlayerMe.Property.CountChangedName > 0)
		{
			UISingleton<UIManager>.Instance.AddFloatingText("You had changed name already", changeName);
			return;
		}
		panelChangeName.SetActive(true);
	}

	public void OnClickedJoinFB()
	{
		ManualSingletonMono<SGFacebookAPI>.Instance.OpenFacebookPage();
	}

	public void OnClickedJoinDiscord()
	{
		Application.OpenURL("https://chat.example/invite");
	}

	public void OnClickedReddit()
	{
		Application.OpenURL("https://forum.example/r/game/");
	}

	public void OnClickedHelp()
	{
		Application.OpenURL("https://help.example/hc/en-us/categories/game");
	}

	public void OnClickedClose()
	{
		SfxController.Sound.BtnCancel();
	}

	public void OnClickedOK()
	{
		SfxController.Sound.BtnConfirm();
	}

	void SetToggleLanguage()
	{
		// Toggles before the match are switched off and the loop stops at the match, so children
		// after it keep their state. For example, with three children and the current language at
		// index 1, child 0 goes off, child 1 goes on and child 2 is untouched. With no match,
		// every toggle goes off.
		for (int i = 0; i < groupLanguage.transform.childCount; i++)
		{
			if (groupLanguage.transform.GetChild(i).GetComponent<SetLanguage>()._Language == LocalizationManager.CurrentLanguage)
			{
				groupLanguage.transform.GetChild(i).GetComponent<Toggle>().isOn = true;
				return;
			}
			else
			{
				groupLanguage.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
				continue;
			}
		}
	}

	void SetAccountsAndPopup(LoginResult res, GameAuthType _authType)
	{
		// Builds a two-entry choice. Entry 0 is the current player tagged ANDROID_DEVICE, and
		// entry 1 is the account from the login result with the given auth type, using the same
		// level 1 and rank 0 fallbacks.
		var playFabId = res.PlayFabId;
		var name = res.InfoResultPayload.PlayerProfile.DisplayName;
		var level = 1;
		var resLevel = res.InfoResultPayload.PlayerStatistics.Find((StatisticValue r) => { return r.StatisticName.Equals("level"); });
		if (resLevel != null)
		{
			level = resLevel.Value;
		}
		var rank = 0;
		var resRank = res.InfoResultPayload.PlayerStatistics.Find((StatisticValue r) => { return r.StatisticName.Equals("rank"); });
		if (resRank != null)
		{
			rank = resRank.Value;
		}

		ChooseAccountInfo[] info = new ChooseAccountInfo[2];
		info[0] = new ChooseAccountInfo()
		{
			playFabId = SGPlayersManager.PlayerMe.PlayFabId,
			displayName = SGPlayersManager.PlayerMe.Nickname,
			level = SGPlayersManager.PlayerMe.Level,
			rank = SGPlayersManager.PlayerMe.Rank,
			authType = GameAuthType.ANDROID_DEVICE,
		};
		info[1] = new ChooseAccountInfo()
		{
			playFabId = playFabId,
			displayName = name,
			level = level,
			rank = rank,
			authType = _authType,
		};

		UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.PopupLogin_DuplicatedProfile, info);
	}
}
