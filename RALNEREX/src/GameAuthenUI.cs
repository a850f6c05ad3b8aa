/*
 * Drives PlayFab login from the login scene, then prepares player data and the game-server
 * connection before the main UI scene is shown. Each login path starts preloading "scene_ui" with
 * activation held back, and all successful paths meet in DoConnectPlayFabSuccess. That method
 * stores identity data, requests the catalog, registers for push and waits for server time before
 * loading player data. Setting loadedPlayerData lets the held scene activate. Setting gotTitleData
 * lets the matchmaking coroutine proceed. A failed login reloads "scene_login" instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LiteNetLib;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameAuthenUI : MonoBehaviour
{
    /// <summary>
    /// Static, so the entity id and type from the last login stay readable after this scene is
    /// unloaded.
    /// </summary>
    public static string entityId;

    public static EntityTypes? entityType;

    public Text txtStatus;

    public InputField inputCustomId;

    public GameObject loginWithCustomIdObj;

    public ChangeNameController changeNicknameUI;

    public string pushToken;

    private bool isNewlyAccount;

    /// <summary>
    /// Set on disconnect; not read by the code shown here.
    /// </summary>
    private bool disconnectedServer;

    /// <summary>
    /// Gates MatchMakeServer: matchmaking waits until this is true and the PlayFab client is logged
    /// in.
    /// </summary>
    private bool gotTitleData;

    /// <summary>
    /// Gates scene activation in LoadNextScene_Coroutine; set only after player combined info is
    /// loaded.
    /// </summary>
    private bool loadedPlayerData;

    private AsyncOperation _asyncSceneMainMenu;

    /// <summary>
    /// Holds the running preload coroutine so repeated login attempts do not start a second scene
    /// load.
    /// </summary>
    private Coroutine loadMainMenuCoroutine;

    private void Awake()
    {
    }

    private void Start()
    {
        // These subscriptions are removed in OnDestroy so the singletons and Firebase do not keep
        // calling into a destroyed object.
        ManualSingletonMono<SGUNet>.Instance.OnDisconnected += OnDisconnected;
        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        // The network singleton may already be gone during teardown, so it is checked before
        // unsubscribing.
        if (ManualSingletonMono<SGUNet>.Instance != null)
        {
            ManualSingletonMono<SGUNet>.Instance.OnDisconnected -= OnDisconnected;
        }
        Firebase.Messaging.FirebaseMessaging.TokenReceived -= OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.MessageReceived -= OnMessageReceived;
    }

    public void CheckAuthOnLaunch()
    {
        txtStatus.gameObject.SetActive(value: true);
        txtStatus.text = I2.Loc.ScriptLocalization.UI_AUTHENTICATE;
        LoginWithUID();
        // Connecting is started right after login without waiting for it; in non-local
        // environments MatchMakeServer waits for login and title data itself.
        ConnectServer();
    }

    public void LoginWithAndroidDevice()
    {
        txtStatus.text = I2.Loc.ScriptLocalization.UI_AUTHENTICATE;
        PrepareNextScene("scene_ui");
        PFAuthManager.LoginWithAndroidDevice(DoConnectPlayFabSuccess, delegate (PlayFabError err)
        {
            Debug.LogError("LoginWithAndroidDevice Failed");
            ReloadSceneLogin();
        });
    }

    public void LoginWithGameCenter()
    {
        txtStatus.text = I2.Loc.ScriptLocalization.UI_AUTHENTICATE;
        PrepareNextScene("scene_ui");
        PFAuthManager.LoginWithGameCenter(DoConnectPlayFabSuccess, delegate
        {
            // If Game Center login fails, login is retried with the iOS device id, and only that
            // second failure returns to the login scene.
            PFAuthManager.LoginWithIOSDevice(DoConnectPlayFabSuccess, delegate
            {
                ReloadSceneLogin();
            });
        });
    }

    private void ConnectServer()
    {
        // A LOCAL environment connects directly with the configured host and port, skipping
        // PlayFab matchmaking.
        if (ManualSingletonMono<SGUNet>.Instance.serverEnv == SGUNet.ServerEnvironment.LOCAL)
        {
            ManualSingletonMono<SGUNet>.Instance.ConnectNetworkClient();
        }
        else
        {
            StartCoroutine(MatchMakeServer());
        }
    }

    private IEnumerator MatchMakeServer()
    {
        // Polled once per frame. If login succeeds but the game status check returns early,
        // gotTitleData stays false and this loop keeps waiting until coroutines are stopped.
        while (!PlayFabClientAPI.IsClientLoggedIn() || !gotTitleData)
        {
            yield return null;
        }
        MatchmakeRequest matchMakeRequest = new MatchmakeRequest
        {
            BuildVersion = ManualSingletonMono<SGUNet>.Instance.buildVersion,
            GameMode = ManualSingletonMono<SGUNet>.Instance.GameMode,
            Region = Region.USCentral,
            StartNewIfNoneFound = false
        };
        PlayFabClientAPI.Matchmake(matchMakeRequest, delegate (MatchmakeResult res)
        {
            // The port from the matchmaking result wins; the configured port is used only when the
            // result has none.
            int port = res.ServerPort ?? ManualSingletonMono<SGUNet>.Instance.port;
            ManualSingletonMono<SGUNet>.Instance.GameServerAuthTicket = res.Ticket;
            ManualSingletonMono<SGUNet>.Instance.LobbyId = res.LobbyID;
            ManualSingletonMono<SGUNet>.Instance.host = res.ServerPublicDNSName;
            ManualSingletonMono<SGUNet>.Instance.port = port;
            // An empty lobby id is treated as a failed match: the failure is logged as an event
            // and a backup server is tried.
            if (string.IsNullOrEmpty(ManualSingletonMono<SGUNet>.Instance.LobbyId))
            {
                Debug.LogError("Matchmake Failed ne");
                RALNEREX.PFLog.LogEvent.MatchmakeFailed(ManualSingletonMono<SGUNet>.Instance.buildVersion, ManualSingletonMono<SGUNet>.Instance.GameMode);
                ManualSingletonMono<SGUNet>.Instance.TryRedirectToBackupServer();
            }
            else
            {
                ManualSingletonMono<SGUNet>.Instance.isUsingBackupServer = false;
                ManualSingletonMono<SGUNet>.Instance.ConnectNetworkClient();
            }
        }, PlayFabErrorHandler.HandlePlayFabError);
    }

    private void OnAuthServer(bool success)
    {
        if (success)
        {
            Debug.Log("<Client> Authen success ne. Enjoy game!");
        }
        else
        {
            Debug.LogError("Cannot Connect to UNet");
        }
    }

    private void OnDisconnected(DisconnectInfo disconnectInfo)
    {
        disconnectedServer = true;
        // This stops every coroutine on this component, including the scene preload and the
        // post-login wait.
        StopAllCoroutines();
    }

    /// <summary>
    /// Login PlayFab With UID
    /// </summary>
    public void LoginWithUID()
    {
        string customUID = PlayerPrefs.GetString("CustomUID");
        // A missing stored id means a first launch on this device: a new GUID is made and the
        // authorization tutorial is recorded as started.
        if (string.IsNullOrEmpty(customUID))
        {
            customUID = Guid.NewGuid().ToString();
            ADAnalytic.TutorialStart("account_authorization");
            ADAnalytic.TutorialStep("account_authorization", 1);
        }
        PrepareNextScene("scene_ui");
        PFAuthManager.LoginWithUIDAndLinkGPGS(customUID, delegate (LoginResult success)
        {
            // The id is only persisted after a successful login, so a failed first attempt creates
            // a new GUID on the next try.
            PlayerPrefs.SetString("CustomUID", customUID);
            DoConnectPlayFabSuccess(success);
        }, delegate
        {
            Debug.LogError("LoginWithUIDAndLinkGPGS Failed!");
            ReloadSceneLogin();
        });
    }

    public void LoginWithCustomID()
    {
        SfxController.Sound.MenuBtnTap();
        string text = inputCustomId.text;
        // An empty field logs an error and returns before any UI change or scene preload.
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("Please Input CustomID!");
            return;
        }
        loginWithCustomIdObj.SetActive(value: false);
        txtStatus.gameObject.SetActive(value: true);
        txtStatus.text = I2.Loc.ScriptLocalization.UI_AUTHENTICATE;
        PrepareNextScene("scene_ui");
        PFAuthManager.LoginWithCustomID(text, delegate (LoginResult success)
        {
            // This path saves under "CustomID", a different key from the "CustomUID" used by
            // LoginWithUID.
            PlayerPrefs.SetString("CustomID", text);
            DoConnectPlayFabSuccess(success);
            Debug.Log("LoginWithCustomID success ne");
        }, delegate
        {
            Debug.LogError("LoginWithCustomID Failed!");
            txtStatus.text = string.Empty;
            loginWithCustomIdObj.SetActive(value: true);
            ReloadSceneLogin();
        });
    }

    private void DoConnectPlayFabSuccess(LoginResult result)
    {
        entityId = result.EntityToken.Entity.Id;
        entityType = result.EntityToken.Entity.Type;
        isNewlyAccount = result.NewlyCreated;
        // The maintenance and version check runs only in the REAL environment and only when title
        // data came back. A non-NORMAL status stops login here, unless the account is newly
        // created.
        if (result.InfoResultPayload.TitleData != null && ManualSingletonMono<SGUNet>.Instance.serverEnv == SGUNet.ServerEnvironment.REAL)
        {
            GameStatus gameStatus = ManualSingletonMono<LaunchGameUI>.Instance.GetGameStatus(result.InfoResultPayload.TitleData);
            if (gameStatus != GameStatus.NORMAL && !isNewlyAccount)
            {
                return;
            }
        }
        // Everything after this point depends on the status check passing, including matchmaking
        // and the player setup below.
        gotTitleData = true;
        ManualSingletonMono<SGUNet>.Instance.PlayFabId = result.InfoResultPayload.AccountInfo.PlayFabId;
        ManualSingletonMono<SGUNet>.Instance.SessionTicket = result.SessionTicket;
        ManualSingletonMono<PurchaseManager>.Instance.InitializePurchasing();
        if (txtStatus != null)
        {
            txtStatus.text = I2.Loc.ScriptLocalization.UI_CHECK_PLAYER_DATA;
        }
        // A new account or a missing profile gives an empty display name.
        string displayName = ((!isNewlyAccount && result.InfoResultPayload.PlayerProfile != null) ? result.InfoResultPayload.PlayerProfile.DisplayName : string.Empty);
        Singleton<SGPlayersManager>.Instance.CreatePlayerMe(ManualSingletonMono<SGUNet>.Instance.PlayFabId, displayName);
        if (result.InfoResultPayload.AccountInfo.AndroidDeviceInfo != null)
        {
            SGPlayersManager.PlayerMe.DeviceId = result.InfoResultPayload.AccountInfo.AndroidDeviceInfo.AndroidDeviceId;
        }
        // A new account or a player without a nickname is counted as finishing the authorization
        // tutorial.
        if (isNewlyAccount || string.IsNullOrEmpty(SGPlayersManager.PlayerMe.Nickname))
        {
            ADDataManager.UpdateNewlyAccount();
            ADAnalytic.TutorialStep("account_authorization", 2);
            ADAnalytic.TutorialComplete("account_authorization");
        }
        GetCatalogItemsRequest getCatalogItemsRequest = new GetCatalogItemsRequest();
        getCatalogItemsRequest.CatalogVersion = PlayFabSettings.GetSharedSettingsObject().catalogVersion;
        // The catalog request runs in parallel with the coroutine below; its failure is only
        // logged and does not stop login.
        PlayFabClientAPI.GetCatalogItems(getCatalogItemsRequest, delegate (GetCatalogItemsResult res)
        {
            ADDataManager.ReceivedCatalogItems(res.Catalog);
        }, delegate (PlayFabError err)
        {
            Debug.LogError(err.GenerateErrorReport());
        });
        RegisterForPush();
        // Player data loading must wait for server time, so it runs in a coroutine rather than
        // inline.
        StartCoroutine(DoConnectPlayFabSuccess_Coroutine(result));
    }

    private IEnumerator DoConnectPlayFabSuccess_Coroutine(LoginResult result)
    {
        GlobalTimer.GetServerTime();
        // Waits frame by frame until GlobalTimer reports its first update after the server-time
        // request.
        while (!GlobalTimer.initUpdate)
        {
            yield return null;
        }
        SGPlayersManager.PlayerMe.GetPlayerCombinedInfo(result.InfoResultPayload);
        // This releases the held scene activation in LoadNextScene_Coroutine.
        loadedPlayerData = true;
        if (!string.IsNullOrEmpty(SGPlayersManager.PlayerMe.PlayFabId))
        {
            Firebase.Analytics.FirebaseAnalytics.SetUserId(SGPlayersManager.PlayerMe.PlayFabId);
        }
        if (ManualSingletonMono<SGUNet>.Instance.OnConnectToPlayfabSuccess != null)
        {
            ManualSingletonMono<SGUNet>.Instance.OnConnectToPlayfabSuccess();
        }
    }

    private void PrepareNextScene(string sceneName)
    {
        if (loadMainMenuCoroutine == null)
        {
            loadMainMenuCoroutine = StartCoroutine(LoadNextScene_Coroutine(sceneName));
        }
    }

    private IEnumerator LoadNextScene_Coroutine(string sceneName)
    {
        if (_asyncSceneMainMenu == null)
        {
            _asyncSceneMainMenu = SceneManager.LoadSceneAsync(sceneName);
        }
        // Holding activation lets the scene load in the background while player data is still
        // being fetched.
        _asyncSceneMainMenu.allowSceneActivation = false;
        // Unity stops async load progress at 0.9 while activation is held, so 0.9 marks "loaded";
        // the check repeats every 0.1 seconds.
        while (_asyncSceneMainMenu.progress < 0.9f || !loadedPlayerData)
        {
            yield return new WaitForSeconds(0.1f);
        }
        _asyncSceneMainMenu.allowSceneActivation = true;
    }

    /// <summary>
    /// Waits for player data, then loads "scene_ui" synchronously, without the async preload.
    /// </summary>
    private IEnumerator AwaitLoadNextScene_Coroutine()
    {
        while (!loadedPlayerData)
        {
            yield return null;
        }
        SceneManager.LoadScene("scene_ui");
    }

    private void ReloadSceneLogin()
    {
        // A held scene_ui load is let through so the login scene load does not queue behind it.
        if (_asyncSceneMainMenu != null)
        {
            _asyncSceneMainMenu.allowSceneActivation = true;
        }
        SGSceneManager.LoadLevel("scene_login");
    }

    private void RegisterForPush()
    {
        // Registration needs both a push token and a PlayFab id. It is tried after login and again
        // whenever a token arrives, so whichever comes last triggers it.
        if (!string.IsNullOrEmpty(pushToken) && !string.IsNullOrEmpty(ManualSingletonMono<SGUNet>.Instance.PlayFabId))
        {
            AndroidDevicePushNotificationRegistrationRequest request = new AndroidDevicePushNotificationRegistrationRequest
            {
                DeviceToken = pushToken,
                SendPushNotificationConfirmation = true,
                ConfirmationMessage = "Push notifications registered successfully"
            };
            PlayFabClientAPI.AndroidDevicePushNotificationRegistration(request, OnPfAndroidReg, OnPfFail);
        }
    }

    private void OnPfAndroidReg(AndroidDevicePushNotificationRegistrationResult result)
    {
        Debug.Log("PlayFab: Push Registration Successful");
    }

    private void OnPfFail(PlayFabError error)
    {
        Debug.Log("PlayFab: api error: " + error.GenerateErrorReport());
    }

    private void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        // The token is stored first so that a login finishing later can still register with it.
        pushToken = token.Token;
        RegisterForPush();
    }

    private void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
    {
    }
}
