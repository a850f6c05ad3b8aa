/*
 * Static helpers that sign a player into PlayFab by custom id, Android or iOS device id, Game
 * Center or Facebook, and link Google or Facebook accounts. Every login asks for the same combined
 * info bundle and the title player entity, then passes the result to the caller's delegates.
 * PlayFab failures are logged before the error delegate runs. That delegate receives null after a
 * failed Game Center authentication and after any Facebook login failure, so handlers must accept
 * null.
 */
using GooglePlayGames;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX;
using System;
using UnityEngine;

public class PFAuthManager
{

    /// <summary>
    /// Every login method here shares this bundle, so a change affects all of them. The profile
    /// constraints limit the returned profile to display name, locations and statistics.
    /// </summary>
    public static readonly GetPlayerCombinedInfoRequestParams loginInfoRequestParams = new GetPlayerCombinedInfoRequestParams
    {
        GetUserAccountInfo = true,
        GetUserInventory = true,
        GetPlayerProfile = true,
        GetPlayerStatistics = true,
        GetUserVirtualCurrency = true,
        GetTitleData = true,
        GetUserReadOnlyData = true,
        GetUserData = true,
        ProfileConstraints = new PlayerProfileViewConstraints
        {
            ShowDisplayName = true,
            ShowLocations = true,
            ShowStatistics = true,
            
        },
    };

    #region login using UID
    public static void LoginWithCustomID(string customId, Action<LoginResult> success, Action<PlayFabError> error)
    {
        // With CreateAccount true, an unknown id creates a new account instead of failing.
        PlayFabClientAPI.LoginWithCustomID(
            new LoginWithCustomIDRequest()
            {
                CreateAccount = true,
                CustomId = customId,
                TitleId = PlayFabSettings.TitleId,
                InfoRequestParameters = loginInfoRequestParams,
                LoginTitlePlayerAccountEntity = true
            },
            (LoginResult res) =>
            {
                success?.Invoke(res);
            },
            (PlayFabError err) =>
            {
                Debug.LogError("LoginWithCustomID Failed: " + err.GenerateErrorReport());
                error?.Invoke(err);
            }
        );
    }

    public static void LoginWithUIDAndLinkGPGS(string uid, Action<LoginResult> success, Action<PlayFabError> error)
    {
        PlayFabClientAPI.LoginWithCustomID(
            new LoginWithCustomIDRequest()
            {
                CreateAccount = true,
                CustomId = uid,
                TitleId = PlayFabSettings.TitleId,
                InfoRequestParameters = loginInfoRequestParams,
                LoginTitlePlayerAccountEntity = true
            },
            (LoginResult res) =>
            {
                // The caller's success runs before the Google link attempt, so it does not wait
                // for linking, whose outcome is only logged and stored in PlayerPrefs.
                success?.Invoke(res);
                if (PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    // Linking happens only when PlayerPrefs holds LinkGPGS as 1 and Google Play
                    // Games is already authenticated.
                    bool shouldLinkGPGS = PlayerPrefs.GetInt("LinkGPGS") == 1;
                    if (shouldLinkGPGS)
                    {
                        PlayGamesPlatform.Instance.GetAnotherServerAuthCode(false, (string newAuthCode) =>
                        {
                            // With ForceLink false, the link fails instead of moving a Google
                            // account that is already linked to another player.
                            LinkGoogleAccountRequest request = new LinkGoogleAccountRequest()
                            {
                                ServerAuthCode = newAuthCode,
                                ForceLink = false
                            };
                            PlayFabClientAPI.LinkGoogleAccount(request, (LinkGoogleAccountResult r) =>
                            {
                                Debug.Log("LinkGoogleAccount success ne");
                                // UseLoginUID is set only when linking succeeds.
                                PlayerPrefs.SetInt("UseLoginUID", 1);
                            }, (PlayFabError e) =>
                            {
                                Debug.LogError("LinkGoogleAccount Failed: " + e.GenerateErrorReport());
                            });
                        });
                        // The flag is cleared right after the auth code is requested, before any
                        // callback, so each set of the flag gives one link attempt whatever its
                        // outcome.
                        PlayerPrefs.SetInt("LinkGPGS", 0);
                    }
                }

            },
            (PlayFabError err) =>
            {
                Debug.LogError("LoginWithUID Failed: " + err.GenerateErrorReport());
                error?.Invoke(err);
            }
        );
    }
    #endregion

    #region login using Device ID

    public static void LoginWithAndroidDevice(Action<LoginResult> success, Action<PlayFabError> error)
    {
        // CreateAccount true means a device without an account gets a new one.
        PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
        {
            TitleId = PlayFabSettings.TitleId,
            AndroidDevice = SystemInfo.deviceModel,
            AndroidDeviceId = PlatformUtils.GetAndroidDeviceId(),
            OS = SystemInfo.operatingSystem,
            CreateAccount = true,
            InfoRequestParameters = loginInfoRequestParams,
            LoginTitlePlayerAccountEntity = true
        }, (LoginResult res) => {
            Debug.Log("LoginWithAndroidDeviceID success!");
            success?.Invoke(res);
        }, (PlayFabError err) => {
            Debug.LogError("LoginWithAndroidDeviceID Failed: " + err.GenerateErrorReport());
            error?.Invoke(err);
        });
    }

    public static void LoginWithIOSDevice(Action<LoginResult> success, Action<PlayFabError> error)
    {
        PlayFabClientAPI.LoginWithIOSDeviceID(new LoginWithIOSDeviceIDRequest()
        {
            TitleId = PlayFabSettings.TitleId,
            DeviceId = SystemInfo.deviceUniqueIdentifier,
            DeviceModel = SystemInfo.deviceModel,
            OS = SystemInfo.operatingSystem,
            CreateAccount = true,
            InfoRequestParameters = loginInfoRequestParams,
            LoginTitlePlayerAccountEntity = true
        }, (LoginResult res) => {
            success?.Invoke(res);
        }, (PlayFabError err) => {
            Debug.LogError("LoginWithIOSDeviceID Failed: " + err.GenerateErrorReport());
            error?.Invoke(err);
        });
    }
    #endregion

    #region login using GameCenter
    public static void LoginWithGameCenter(Action<LoginResult> success, Action<PlayFabError> error)
    {
        // Game Center authentication comes first; if it fails, no PlayFab call is made and error
        // receives null.
        Social.localUser.Authenticate((bool _success) =>
        {
            if (_success)
            {
                Debug.Log("Authenticated GC successful");
                PlayFabClientAPI.LoginWithGameCenter(new LoginWithGameCenterRequest()
                {
                    CreateAccount = true,
                    TitleId = PlayFabSettings.TitleId,
                    PlayerId = Social.localUser.id,
                    InfoRequestParameters = loginInfoRequestParams,
                    LoginTitlePlayerAccountEntity = true
                }, (LoginResult res) => {
                    Debug.Log("LoginWithGameCenter Success!");
                    // The current iOS device is linked to the same account so LoginWithIOSDevice
                    // can reach it later. Both callbacks are empty, and success runs without
                    // waiting for the link.
                    var linkRequest = new LinkIOSDeviceIDRequest()
                    {
                        DeviceId = SystemInfo.deviceUniqueIdentifier,
                        DeviceModel = SystemInfo.deviceModel,
                        OS = SystemInfo.operatingSystem
                    };
                    PlayFabClientAPI.LinkIOSDeviceID(linkRequest, (LinkIOSDeviceIDResult r) => { }, (PlayFabError err) => { });

                    success?.Invoke(res);

                }, (PlayFabError err) => {
                    Debug.LogError("Authenticated GC failed " + err.GenerateErrorReport());
                    // The error goes to PlayFabErrorHandler before the caller's delegate sees it.
                    PlayFabErrorHandler.HandlePlayFabError(err);
                    error?.Invoke(err);
                    });

            }
            else
            {
                error?.Invoke(null);
            }
        });
    }
    #endregion

    #region login using Facebook
    public static void LoginWithFacebook(string accessToken, Action<LoginResult> success, Action<PlayFabError> error)
    {
        // CreateAccount is false, so a token not already tied to an account fails, and the
        // caller's error delegate receives null rather than the PlayFab error.
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest()
        {
            CreateAccount = false,
            AccessToken = accessToken,
            TitleId = PlayFabSettings.TitleId,
            InfoRequestParameters = loginInfoRequestParams,
            LoginTitlePlayerAccountEntity = true
        }, (LoginResult res) => {
                success?.Invoke(res);
        }, (PlayFabError err) => {
            Debug.LogError("LoginWithFacebook Failed! " + err.GenerateErrorReport());
            error?.Invoke(null);
            });
    }

    public static void LinkFacebookAccount(string accessToken, Action success, Action<PlayFabError> error)
    {
        // This links the token to the signed-in account; ForceLink false makes it fail if the
        // Facebook account is tied to another player.
        PlayFabClientAPI.LinkFacebookAccount(new LinkFacebookAccountRequest()
        {
            AccessToken = accessToken,
            ForceLink = false
        }, (LinkFacebookAccountResult res) => {
            success?.Invoke();
        }, (PlayFabError err) => {
            Debug.LogError("LinkFacebookAccount Failed! " + err.GenerateErrorReport());
            error?.Invoke(err);
            });
    }
    #endregion
}
