/*
 * Signs the player in to Google Play Games and uses the server auth code it returns to log in to
 * PlayFab with a Google account. Start configures and activates the platform once, and Connect
 * does nothing until that has happened. Connect authenticates or reuses an existing session,
 * reports the result to the caller and, unless the UseLoginUID preference is set, starts
 * LoginGPGS. A login that lands on a different named PlayFab account opens a duplicate-profile
 * dialog. An AccountNotFound error either reloads into a new account or force-links Google to the
 * current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class GPGSUtils : ManualSingletonMono<GPGSUtils>
{
	/// <summary>
	/// Static, so every instance shares it and Start configures the platform at most once.
	/// </summary>
	static bool IsInitializedGPGS = false;
	void Start()
	{
		if(IsInitializedGPGS)
		{
			return;
		}
		PlayGamesClientConfiguration config = new
			PlayGamesClientConfiguration.Builder()
                .AddOauthScope("profile")
                // Specifically request an Auth Code (to be used in a server
                // environment) instead of an Auth Token (to be used in a
                // client environment)
                .RequestServerAuthCode(false)
                // Also request an email address from the user
                .RequestEmail()
				.Build();
    
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
	    IsInitializedGPGS = true;
	}
	
	public void Connect(Action<bool> callback = null)
	{
		if(!IsInitializedGPGS)
		{
			return;
		}
		
		// A failed authentication sets this preference to 1. After that, Connect returns early on
		// every call and never invokes the callback.
		bool ignoreGPGS = PlayerPrefs.GetInt("IgnoreGPGS_2") == 1;
		Debug.Log("ignoreGPGS = " + ignoreGPGS);
		if(ignoreGPGS)
		{
			return;
		}
		// Set to 1 after a successful force-link. When it is set, only the callback fires and the
		// PlayFab login is skipped.
		bool useLoginUID = PlayerPrefs.GetInt("UseLoginUID") == 1;
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			if(callback != null)
			{
				callback(true);
			}
			if(useLoginUID)
				return;
			StartCoroutine(LoginGPGS());
			return;
		}
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			if(success)
			{
				if(callback != null)
				{
					callback(true);
				}
				if(useLoginUID)
					return;
				StartCoroutine(LoginGPGS());
			}
			else
			{
				Debug.LogError("Login GPGS Failed");
				PlayerPrefs.SetInt("IgnoreGPGS_2", 1);
				if(callback != null)
				{
					callback(false);
				}
			}
		}, false);
		
	}
	
	IEnumerator LoginGPGS()
	{
		// Waits half a second before reading the auth code. If the code is empty, a fresh one is
		// requested instead.
		yield return new WaitForSeconds(0.5f);
		string authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
		Debug.Log("GPGS Authen Success!");
		Debug.Log("GetServerAuthCode = " + (string.IsNullOrEmpty(authCode) ? "<empty>" : "<received>"));
		if(string.IsNullOrEmpty(authCode))
		{
			// Both branches send the same request with CreateAccount false. An unknown Google
			// account therefore fails with AccountNotFound instead of creating a PlayFab account,
			// and that error leads to CreateOrLinkGoogleAccount.
			PlayGamesPlatform.Instance.GetAnotherServerAuthCode(false, (string cb) => {
				authCode = cb;
				var loginReq = new LoginWithGoogleAccountRequest
				{
					TitleId = PlayFabSettings.TitleId,
					ServerAuthCode = authCode,
					CreateAccount = false,
					InfoRequestParameters = PFAuthManager.loginInfoRequestParams
				};
				PlayFabClientAPI.LoginWithGoogleAccount(loginReq, res => {
					OnLoginGPGSSuccess(res);
				},
				errorResult => {
					Debug.Log(errorResult.GenerateErrorReport());
					if(errorResult.Error == PlayFabErrorCode.AccountNotFound)
					{
						CreateOrLinkGoogleAccount();
					}
				});
			});
		}
		else
		{
            var loginReq = new LoginWithGoogleAccountRequest
			{
				TitleId = PlayFabSettings.TitleId,
				ServerAuthCode = authCode,
				CreateAccount = false,
				InfoRequestParameters = PFAuthManager.loginInfoRequestParams
			};
			PlayFabClientAPI.LoginWithGoogleAccount(loginReq, res => {
				OnLoginGPGSSuccess(res);
			},
			errorResult => {
				Debug.Log(errorResult.GenerateErrorReport());
				if(errorResult.Error == PlayFabErrorCode.AccountNotFound)
				{
					CreateOrLinkGoogleAccount();
				}
			});
		}
	}

	void OnLoginGPGSSuccess(LoginResult res)
	{
		Debug.Log("Login With Google Success");
		Debug.Log("PlayFabId = " + res.PlayFabId);
		Debug.Log("CurrentPFID = " + SGPlayersManager.PlayerMe.PlayFabId);
		string displayName = res.InfoResultPayload.PlayerProfile != null ? res.InfoResultPayload.PlayerProfile.DisplayName : string.Empty;
		Debug.Log("displayName = " + displayName);
		// The profile choice is offered only when the Google login resolves to a PlayFab id other
		// than the local player's and that account has a display name.
		if(!res.PlayFabId.Equals(SGPlayersManager.PlayerMe.PlayFabId) && !string.IsNullOrEmpty(displayName))
		{
			string playfabId = res.PlayFabId;
			string nameToLink = displayName;
			int level = 1;
			// Missing statistics keep the defaults, so an account with neither statistic shows
			// level 1 and rank 0.
			var stLevel = res.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("level"));
			if(stLevel != null)
			{
				level = stLevel.Value;
			}
			int rank = 0;
			var stRank = res.InfoResultPayload.PlayerStatistics.Find(r => r.StatisticName.Equals("rank"));
			if(stRank != null)
			{
				rank = stRank.Value;
			}
			var chooseInfo = new ChooseAccountInfo(){playFabId = playfabId, displayName = nameToLink, level = level, rank = rank, authType = GameAuthType.GOOGLE_PLAY, payload = res.InfoResultPayload};
			UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.PopupLogin_DuplicatedProfile, chooseInfo);
		}

        // This runs whether or not the dialog was shown, so a Google login always ends any
        // Facebook session.
        if(ManualSingletonMono<SGFacebookAPI>.instance.IsLogged())
		{
			ManualSingletonMono<SGFacebookAPI>.instance.Logout();
		}
	}
	
	/// <summary>
	/// Returns without action if account info hasn't loaded. If the current account already has
	/// Google info, the game reloads into a new account. Otherwise Google is force-linked to the
	/// current account, and UseLoginUID is set so later Connect calls skip the PlayFab login.
	/// </summary>
	void CreateOrLinkGoogleAccount()
	{
		if(SGPlayersManager.PlayerMe.UserAccountInfo == null)
			return;
		{
			if(SGPlayersManager.PlayerMe.UserAccountInfo.GoogleInfo != null)
				ReloadToNewAccount();
			else
				PlayGamesPlatform.Instance.GetAnotherServerAuthCode(false, (string newAuthCode) => {
					var request = new LinkGoogleAccountRequest();
					request.ServerAuthCode= newAuthCode;
					request.ForceLink = true;
					PlayFabClientAPI.LinkGoogleAccount(request, r => {
						Debug.Log("LinkGoogleAccount success ne");
						PlayerPrefs.SetInt("UseLoginUID", 1);
					}, 
					fail => {
						Debug.LogError("LinkGoogleAccount Failed: " + fail.GenerateErrorReport());
					});
				});
		}
	}

	void ReloadToNewAccount()
	{
		PlayerPrefs.SetString("CustomUID", string.Empty);
		PlayerPrefs.SetInt("LinkGPGS", 1);
		UIManager.HideDialog(UIDialogName.PopupSetting);
		TutorialController.instance.StopTutorial();
		// Restored before leaving the scene so the login scene does not run paused or slowed.
		Time.timeScale = 1;
		ManualSingletonMono<SGUNet>.Instance.ManualDisconnect();
		SGSceneManager.LoadLevel("scene_login");
	}
}
