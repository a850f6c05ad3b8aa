/*
 * Keeps a Unity client's single UDP connection to the game server (via LiteNetLib), authenticates
 * it with PlayFab tickets, and carries tracked request/response calls, server-pushed messages and
 * chat over it. Update polls the NetManager each frame, so every INetEventListener callback below
 * runs on the main thread, and then ages pending requests while the first peer is connected.
 * Incoming packets are routed by a leading short command code: 1001 to response matching in
 * RequestManager, 1002 to per-type message handlers, and 1200–1202 to chat. Timeouts, failed auth
 * pings and some disconnect reasons rebuild the NetManager through TryResumeNetwork, and
 * OnPeerConnected then re-runs authentication. InitNetwork (or ConnectNetworkClient) must run
 * before Update does anything, and DisposeNetworks resets credentials, tables and shared player
 * state before the login scene loads.
 */
using LiteNetLib;
using LiteNetLib.Utils;
using PlayFab;
using PlayFab.Json;
using RALNEREX.UnityNetwork;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Passes itself to every NetManager it creates, so LiteNetLib calls the On... listener methods
/// below from inside PollEvents.
/// </summary>
public class SGUNet : ManualSingletonMono<SGUNet>, INetEventListener
{
    /// <summary>
    /// The numeric value matters: RequestAuthTicket_Coroutine casts serverEnv to int, and 0 (DEV)
    /// sets the last AuthTicketRequest argument to true.
    /// </summary>
    public enum ServerEnvironment
    {
        DEV,
        REAL,
        LOCAL
    }

    public enum ServerType
    {
        LOCAL_F49C,
        LOCAL_47F1,
        DEV,
    }

    public ServerEnvironment serverEnv;
    /// <summary>
    /// Set by TryRedirectToBackupServer. While true, the full auth request sends that same true
    /// flag, whatever serverEnv is.
    /// </summary>
    public bool isUsingBackupServer = false;
    public ServerType serverType;
    public string buildVersion;
    public string GameMode;
    public string serverTitleData;

    /// <summary>
    /// Request refuses to send anything while this is null or empty, and it is written into every
    /// tracked request packet.
    /// </summary>
    [HideInInspector] public string PlayFabId;
    [HideInInspector] public string SessionTicket;
    /// <summary>
    /// When set, this ticket is sent instead of SessionTicket in both the full and the retry auth
    /// requests.
    /// </summary>
    [HideInInspector] public string GameServerAuthTicket;
    [HideInInspector] public string LobbyId;

    public string clientVersion = "0.0.8";
    /// <summary>
    /// Target of ConnectNetworkClient and of the periodic auth ping. TryRedirectToBackupServer
    /// overwrites host and port for the rest of the session.
    /// </summary>
    public string host = "localhost";
    public int port = 9000;
    // The backup server (TryRedirectToBackupServer): a setting, this machine unless set otherwise.
    public string backupHost = "127.0.0.1";
    public int backupPort = 9000;

    public static bool isIPV6 = false;

    /// <summary>
    /// Replaced with a new NetManager on every resume or auth retry, so code must read it again
    /// after a yield rather than keep an old reference. It is null after DisposeNetworks.
    /// </summary>
    protected NetManager _network;

    /// <summary>
    /// Handshake between PingServer_Coroutine and the command-0 branch of
    /// OnNetworkReceiveUnconnected. There is one pair of flags, so overlapping server pings share
    /// it.
    /// </summary>
    private bool pingingServer = false;
    private bool pingSuccess;
    private const int ATTEMPT_RECONNECT = 3;
    private const float TIME_DELAY_RECONNECT = 1f;

    /// <summary>
    /// Same handshake for auth pings (command 100). Update and ProcessRequests can both start a
    /// check, and both checks read this one pair.
    /// </summary>
    private bool pingingAuth;
    private bool pingAuthSuccess;

    /// <summary>
    /// Accumulates unscaled seconds while authenticated. Each time it reaches TIME_CHECK_AUTH (60
    /// s), Update sends an auth ping and restarts the count from 0.
    /// </summary>
    private float currTimeCheckAuth;
    private const float TIME_CHECK_AUTH = 60f;

    /// <summary>
    /// Pending requests keyed by SGURequestUnit.Id. OnReceiveResponse looks up the int read from a
    /// response packet, so only one request per key can be in flight.
    /// </summary>
    private Dictionary<int, SGURequestUnit> _requestManager;
    /// <summary>
    /// Maps each pushed-message type to the class that OnServerEmit instantiates for every such
    /// message.
    /// </summary>
    private Dictionary<MessageFromServerType, Type> _messageFromServerHandler;

    /// <summary>
    /// Both invocations in this class pass true, one after a full ticket auth and one after a retry
    /// auth.
    /// </summary>
    public Action<bool> OnAuthServer;
    public Action OnConnectToPlayfabSuccess;
    public Action<DisconnectInfo> OnDisconnected;
    public Action<SGUPublicMessage> OnReceivedPublicMessage;
    public Action<SGUPrivateMessage> OnReceivedPrivateMessage;
    public Action<SGUClanMessage> OnReceivedClanMessage;

    /// <summary>
    /// Gates Update. InitNetwork sets it, and only DisposeNetworks clears it; the resume and retry
    /// paths leave it set while they swap _network.
    /// </summary>
    private bool networkInitialized = false;

    /// <summary>
    /// Chooses between a full ticket auth and an AuthRetryRequest when a connection comes up. It
    /// also enables the 60-second auth check in Update.
    /// </summary>
    private bool isAuthenticatedTicket;
    private bool notiUserLoggedAccount;

    /// <summary>
    /// True while some Request_Coroutine is in its reconnect loop. Any other request that starts in
    /// that window ends at once, with no send and no callback.
    /// </summary>
    private bool requestingResume;

    public PFLogChatCollection globalLogChat;
    public List<SGUPrivateMessage> privateLogChat = new List<SGUPrivateMessage>();

    /// <summary>
    /// Static, and reset by DisposeNetworks. OnPublicMessage and OnPrivateMessage drop incoming
    /// chat until it is true, so globalLogChat and privateLogChat must be ready by then.
    /// </summary>
    public static bool globalChatInitialized = false;

    public NetManager Network => _network;

    /// <summary>
    /// Looks only at FirstPeer, because this client connects to a single server peer.
    /// </summary>
    public bool IsConnected
    {
        get
        {
            if (_network == null)
            {
                return false;
            }
            NetPeer peer = _network.FirstPeer;
            if (peer != null && peer.ConnectionState == ConnectionState.Connected)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Created on first use. DisposeNetworks clears it rather than nulling it, so the same
    /// dictionary instance lasts for the object's lifetime.
    /// </summary>
    public Dictionary<int, SGURequestUnit> RequestManager
    {
        get
        {
            if (_requestManager == null)
            {
                _requestManager = new Dictionary<int, SGURequestUnit>();
            }
            return _requestManager;
        }
    }

    public Dictionary<MessageFromServerType, Type> MessageFromServerHandler
    {
        get
        {
            if (_messageFromServerHandler == null)
            {
                _messageFromServerHandler = new Dictionary<MessageFromServerType, Type>();
            }
            return _messageFromServerHandler;
        }
    }

#region MonoBehaviours
    /// <summary>
    /// PollEvents runs first so that responses and disconnects already received are handled before
    /// ProcessRequests ages timeouts in the same frame. Request timers advance only while the peer
    /// is connected.
    /// </summary>
    private void Update()
    {
        if (!networkInitialized)
        {
            return;
        }

        if (_network == null || !_network.IsRunning)
        {
            return;
        }

        _network.PollEvents();

        NetPeer peer = _network.FirstPeer;
        if (peer != null && peer.ConnectionState == ConnectionState.Connected)
        {
            ProcessRequests();
        }

        if (isAuthenticatedTicket)
        {
            // Unscaled time keeps the 60 s check running when Time.timeScale is 0. For example, at
            // 60 fps about 3600 frames pass between checks.
            currTimeCheckAuth += Time.unscaledDeltaTime;
            if (currTimeCheckAuth >= TIME_CHECK_AUTH)
            {
                currTimeCheckAuth = 0;
                // The ping gets 4 s. On failure the auth flag is cleared first, so OnPeerConnected
                // after the resume sends a full AuthTicketRequest rather than a retry.
                PingCheckAuth(host, port, success =>
                {
                    Debug.LogWarning("Ping " + success);
                    if (!success)
                    {
                        this.isAuthenticatedTicket = false;
                        TryResumeNetwork(0.2f);
                    }
                }, 4f);
            }
        }
    }

    private void OnApplicationFocus(bool hasFocus)
    {
    }

    /// <summary>
    /// Disconnects and stops the socket so it does not outlive the scene object.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (_network != null)
        {
            _network.DisconnectAll();
            _network.Stop();
        }
    }
#endregion

#region Connect service

    /// <summary>
    /// Does nothing after the first call until DisposeNetworks clears networkInitialized, and that
    /// clear also empties the handler table, so registrations come back on the next init.
    /// UpdateTime is in milliseconds and DisconnectTimeout is 10 s. Unconnected messages must be
    /// enabled, or ping replies never reach OnNetworkReceiveUnconnected.
    /// </summary>
    public void InitNetwork()
    {
        if (networkInitialized)
        {
            return;
        }

        _network = new NetManager(this);

        _network.UpdateTime = 15;
        _network.DisconnectTimeout = 10000;
        _network.UnconnectedMessagesEnabled = true;

        _network.Start();

        AddMessageServerHandler(MessageFromServerType.GLOBAL_NOTIFICATION, typeof(MS_Notification));
        AddMessageServerHandler(MessageFromServerType.DAILY_RESET, typeof(MS_DailyReset));
        AddMessageServerHandler(MessageFromServerType.RESET_SEASON, typeof(MS_ResetSeason));
        AddMessageServerHandler(MessageFromServerType.ADS_RESET_TIME_CHEST, typeof(MS_ResetAdsReduceChestTime));
        AddMessageServerHandler(MessageFromServerType.WEEKLY_BATTLE_PASS, typeof(MS_WeeklyBattlePass));
        AddMessageServerHandler(MessageFromServerType.SYNC_VIRTUAL_CURRENCY, typeof(MS_SyncVirtualCurrency));
        AddMessageServerHandler(MessageFromServerType.UPDATE_USER_DATA, typeof(MS_UpdateUserData));
        AddMessageServerHandler(MessageFromServerType.UPDATE_COMMON_DATA, typeof(MS_NotiUpdateCommonData));
        AddMessageServerHandler(MessageFromServerType.UPDATE_LEADERBOARD, typeof(MS_NotiUpdateLeaderboard));
        AddMessageServerHandler(MessageFromServerType.UPDATE_LOG_CHAT, typeof(MS_UpdateLogChat));
        AddMessageServerHandler(MessageFromServerType.NOTI_UPDATE_INVENTORY, typeof(MS_NotiUpdateInventory));
        AddMessageServerHandler(MessageFromServerType.UPDATE_PVE_LEADERBOARD, typeof(MS_NotiUpdatePVELeaderboard));
        AddMessageServerHandler(MessageFromServerType.UPDATE_BATTLEPASS_DATA, typeof(MS_UpdateBattlePass));
        // clan
        AddMessageServerHandler(MessageFromServerType.MEMBER_JOINED_CLAN, typeof(MS_MemberJoinedClan));
        AddMessageServerHandler(MessageFromServerType.MEMBER_LEFT_CLAN, typeof(MS_MemberLeftClan));
        AddMessageServerHandler(MessageFromServerType.MEMBER_PROMOTED, typeof(MS_MemberPromoted));
        AddMessageServerHandler(MessageFromServerType.MEMBER_DEMOTED, typeof(MS_MemberDemoted));
        AddMessageServerHandler(MessageFromServerType.CHANGED_CLAN_SETTING, typeof(MS_ChangedClanSetting));
        AddMessageServerHandler(MessageFromServerType.NEW_APPLICANT, typeof(MS_NewApplicant));
        AddMessageServerHandler(MessageFromServerType.NEW_DONATION_REQUEST, typeof(MS_NewDonationRequest));
        AddMessageServerHandler(MessageFromServerType.RECEIVED_DONATED, typeof(MS_ReceivedDonate));

        AddMessageServerHandler(MessageFromServerType.UPDATE_USER_DATA_PVE, typeof(MS_UpdateUserDataPVE));
        AddMessageServerHandler(MessageFromServerType.NEW_SPECIAL_OFFER, typeof(MS_NewSpecialOffer));


        networkInitialized = true;
    }

    /// <summary>
    /// Builds the manager only when none exists. The result comes back asynchronously, through
    /// OnPeerConnected on success or OnPeerDisconnected (ConnectionFailed) on failure.
    /// </summary>
    public void ConnectNetworkClient()
    {
        if (_network == null)
        {
            InitNetwork();
        }

        _network.Connect(host, port, "YOUR_CONNECTION_KEY");
    }

    /// <summary>
    /// Lets only one resume run at a time. Calls made while Resume_Coroutine is set, including
    /// during its delay, are ignored.
    /// </summary>
    public void TryResumeNetwork(float timeDelay = 0.2f)
    {
        if (Resume_Coroutine != null)
        {
            return;
        }
        Resume_Coroutine = StartCoroutine(OnResumeNetwork_Coroutine(timeDelay));
    }

    /// <summary>
    /// Cleared only as the last step of OnResumeNetwork_Coroutine, which is what blocks resume
    /// calls until the new connection attempt has been issued.
    /// </summary>
    Coroutine Resume_Coroutine;
    /// <summary>
    /// Tears down the old manager, waits timeDelay seconds (0.2 s by default), and builds a fresh
    /// one with the same settings as InitNetwork. ConnectNetworkClient then connects it, reusing
    /// the new _network instead of creating another.
    /// </summary>
    private IEnumerator OnResumeNetwork_Coroutine(float timeDelay = 0.2f)
    {
        if (_network != null)
        {
            _network.DisconnectAll();
            _network.Stop();
        }
        yield return new WaitForSeconds(timeDelay);

        _network = new NetManager(this);
        _network.UpdateTime = 15;
        _network.DisconnectTimeout = 10000;
        _network.UnconnectedMessagesEnabled = true;
        _network.Start();
        ConnectNetworkClient();
        Resume_Coroutine = null;
    }


    /// <summary>
    /// Changes the target permanently and connects with the current manager without rebuilding it.
    /// Authentication then follows from OnPeerConnected, as for any other connection.
    /// </summary>
    public void TryRedirectToBackupServer()
    {
        host = backupHost;
        port = backupPort;
        isUsingBackupServer = true;

        Debug.LogWarningFormat("TryRedirectToBackupServer {0}:{1}", host, port);

        ConnectNetworkClient();
    }

    /// <summary>
    /// Runs for every established connection, including those made by resume, retry and backup
    /// redirect, so authentication always follows a connect.
    /// </summary>
    public void OnPeerConnected(NetPeer peer)
    {
        RequestAuthTicket(false);
        UIManager.HideLoading();
    }

    /// <summary>
    /// A packet whose command is not listed here is dropped silently. Chat packets use the same
    /// codes (1200–1202) as the Send... chat methods.
    /// </summary>
    public void OnNetworkReceive(NetPeer peer, NetPacketReader reader, byte channelNumber, DeliveryMethod deliveryMethod)
    {
        short commandType = reader.GetShort();
        switch (commandType)
        {
            case 1001: OnReceiveResponse(reader);            break;
            case 1002: OnServerEmit(SerializeData.ToEmitMessage(reader)); break;
            case 1200: OnPublicMessage(reader);              break;
            case 1201: OnPrivateMessage(reader);             break;
            case 1202: OnClanMessage(reader);                break;
            default:    break;
        }
    }

    /// <summary>
    /// The first byte of an unconnected packet selects its meaning. 0 answers PingServer. 100
    /// answers PingCheckAuth, and its second byte equal to 1 means success. 200 drops the auth flag
    /// and reconnects.
    /// </summary>
    public void OnNetworkReceiveUnconnected(System.Net.IPEndPoint remoteEndPoint, NetPacketReader reader, UnconnectedMessageType messageType)
    {
        if (messageType == UnconnectedMessageType.BasicMessage && reader.AvailableBytes > 0)
        {
            byte commandType = reader.GetByte();
            if (commandType == 0)
            {
                pingSuccess = true;
                pingingServer = false;
            }
            else if (commandType == 100)
            {
                pingingAuth = false;
                byte auth = reader.GetByte();
                pingAuthSuccess = (auth == 1);
            }
            else if (commandType == 200)
            {
                this.isAuthenticatedTicket = false;
                TryResumeNetwork(0.2f);
            }
        }
    }

    public void OnNetworkLatencyUpdate(NetPeer peer, int latency)
    {

    }

    public void OnConnectionRequest(ConnectionRequest request)
    {
    }

    public void OnNetworkError(System.Net.IPEndPoint endPoint, System.Net.Sockets.SocketError socketErrorCode)
    {
        Debug.LogError("[CLIENT] We received socketErrorCode " + socketErrorCode);
    }

    /// <summary>
    /// OnDisconnected is raised for every disconnect, before the reason is classified.
    /// </summary>
    public void OnPeerDisconnected(NetPeer peer, DisconnectInfo disconnectInfo)
    {
        OnDisconnected?.Invoke(disconnectInfo);

        // LiteNetLib's DisconnectReason is matched into NetworkErrorCode by name. If no name
        // matches, TryParse leaves reason at the enum's default value.
        Enum.TryParse(disconnectInfo.Reason.ToString(), out NetworkErrorCode reason);
        NetDataReader data = disconnectInfo.AdditionalData;
        // A byte sent by the server with the disconnect overrides the local reason. For example, a
        // server-sent LoggedSameAccount code produces that message even when LiteNetLib reports a
        // plain remote close.
        if (data.AvailableBytes > 0)
        {
            reason = (NetworkErrorCode)data.GetByte();
        }

        Debug.LogError("[CLIENT] Disconnected. Reason = " + disconnectInfo.Reason);

        // Timeout and ConnectionFailed try to reconnect only while PlayFab still reports a login.
        // Otherwise they fall back to the login scene like the other reasons.
        if (reason == NetworkErrorCode.Timeout)
        {
            if (PlayFabClientAPI.IsClientLoggedIn())
            {
                UIManager.ShowLoading();
                TryResumeNetwork(0.2f);
            }
            else
            {
                OnDisconnectFromServer("Connection Timeout.");
            }
            return;
        }

        if (reason == NetworkErrorCode.RemoteConnectionClose)
        {
            OnDisconnectFromServer("Disconnect From Server.");
            return;
        }

        if (reason == NetworkErrorCode.ConnectionFailed)
        {
            if (PlayFabClientAPI.IsClientLoggedIn())
            {
                UIManager.ShowLoading();
                TryResumeNetwork(0.2f);
            }
            else
            {
                OnDisconnectFromServer("Could Not Connect To Server.");
            }
            return;
        }

        if (reason == NetworkErrorCode.RemoteKicked)
        {
            OnDisconnectFromServer("You Had Been Kicked From Server.");
            return;
        }

        if (reason == NetworkErrorCode.LoggedSameAccount)
        {
            OnDisconnectFromServer("Oops Network Error. Someone Logged Your Account");
            return;
        }

        Debug.LogError("Network Error. Reason = " + disconnectInfo.Reason);
        Debug.LogError("SocketErrorCode = " + disconnectInfo.SocketErrorCode);

        OnDisconnectFromServer(I2.Loc.ScriptLocalization.UI_NETWORK_ERROR);
    }

    /// <summary>
    /// The socket stops immediately, but the session is torn down and the login scene loaded only
    /// when the player dismisses the dialog. The loading overlay, which a resume path may have
    /// shown, is hidden either way.
    /// </summary>
    private void OnDisconnectFromServer(string reason)
    {
        _network.Stop();
        UIManager.ShowMessage(reason, I2.Loc.ScriptLocalization.UI_WARNING, (result) =>
        {
            DisposeNetworks();
            SGSceneManager.LoadLevel("scene_login");
            return true;
        });
        UIManager.HideLoading();
    }

    #endregion

    #region Connect to Play fab server

    /// <summary>
    /// Non-null while an auth flow is active. It is cleared in the response callbacks and at the
    /// end of the retry branch.
    /// </summary>
    Coroutine _requestAuthCoroutine;
    /// <summary>
    /// retry = true rebuilds the network and reconnects instead of sending a request. The auth
    /// request itself then comes from OnPeerConnected on the new connection.
    /// </summary>
    void RequestAuthTicket(bool retry = false)
    {
        // Only one auth flow at a time; calls while _requestAuthCoroutine is set are ignored. It
        // is cleared in the response callbacks below and after a retry reconnect.
        if (_requestAuthCoroutine != null)
        {
            return;
        }

        _requestAuthCoroutine = StartCoroutine(RequestAuthTicket_Coroutine(retry));
    }

    /// <summary>
    /// Waits first for the PlayFab client login, so nothing is sent before the tickets can exist.
    /// </summary>
    private IEnumerator RequestAuthTicket_Coroutine(bool retry = false)
    {
        while(!PlayFabClientAPI.IsClientLoggedIn())
        {
            yield return null;
        }

        // The guard must be cleared before the new connection's OnPeerConnected runs, or that call
        // to RequestAuthTicket is ignored. ClearRequests drops any pending request of the old
        // connection without callbacks.
        if (retry)
        {
            Debug.Log("Retry Auth. Reset Network");

            _network.Stop();
            ClearRequests();
            yield return new WaitForSeconds(.1f);
            _network = new NetManager(this);
            _network.UpdateTime = 15;
            _network.DisconnectTimeout = 10000;
            _network.UnconnectedMessagesEnabled = true;
            _network.Start();
            ConnectNetworkClient();

            while (!_network.IsRunning)
            {
                yield return null;
            }
            Debug.Log("Reconnect success!");
            _requestAuthCoroutine = null;
        }
        else
        {
            // not authenticated
            if (!this.isAuthenticatedTicket)
            {
                // A game-server ticket is used as soon as it is set. Otherwise the flow waits for
                // a session ticket, polling once per frame.
                if (string.IsNullOrEmpty(GameServerAuthTicket))
                {
                    while (string.IsNullOrEmpty(SessionTicket))
                    {
                        yield return null;
                    }
                }

                // Has a 5 s timeout. A server error code or a timeout both lead to a full retry,
                // which resets the network and then authenticates again. States other than
                // Completed and Timeout are ignored by this callback.
                this.Request<AuthTicketResponse>(new AuthTicketRequest(this.PlayFabId, !string.IsNullOrEmpty(this.GameServerAuthTicket) ? this.GameServerAuthTicket : this.SessionTicket, this.LobbyId, (int)this.serverEnv == 0 || isUsingBackupServer),
                (res, state, unit) =>
                {
                    if (state == SGURequestUnit.State.Completed)
                    {
                        _requestAuthCoroutine = null;

                        if (res.ErrorCode == ErrorCode.OK)
                        {
                            Debug.LogWarning("Auth Success!");
                            ADDataManager.InitOnAuthSuccess();
                            this.isAuthenticatedTicket = true;
                            OnAuthServer?.Invoke(true);
                        }
                        else
                        {
                            Debug.LogError("AuthTicketRequest Error: " + (int)res.ErrorCode);
                            RequestAuthTicket(true);
                        }
                    }
                    else if (state == SGURequestUnit.State.Timeout)
                    {
                        Debug.LogError("Request time out");
                        _requestAuthCoroutine = null;
                        RequestAuthTicket(true);
                    }
                }, 5f);
            }
            else
            {
                // authenticated
                this.Request<AuthRetryResponse>(new AuthRetryRequest(this.PlayFabId, string.IsNullOrEmpty(GameServerAuthTicket) ? this.SessionTicket : this.GameServerAuthTicket),
                (res, state, unit) =>
                {
                    if (state == SGURequestUnit.State.Completed)
                    {
                        _requestAuthCoroutine = null;

                        if (res.ErrorCode == ErrorCode.OK)
                        {
                            Debug.Log("Reconnect success!");
                            this.isAuthenticatedTicket = true;
                            OnAuthServer?.Invoke(true);
                        }
                        else
                        {
                            Debug.LogError("AuthRetryRequest Error: " + (int)res.ErrorCode);
                            this.isAuthenticatedTicket = false;
                            OnDisconnectFromServer("Disconnect From Server");
                        }
                    }
                    else if (state == SGURequestUnit.State.Timeout)
                    {
                        Debug.LogError("Request time out");
                        _requestAuthCoroutine = null;
                        RequestAuthTicket(true);
                    }
                }, 5f);
            }
        }
    }

    /// <summary>
    /// Tears down the session without showing any dialog or loading a scene.
    /// </summary>
    public void ManualDisconnect()
    {
        Debug.LogWarning("Manual Diconnected From Server");
        DisposeNetworks();
    }

    /// <summary>
    /// Forgets the PlayFab credentials and empties the request and handler tables, player data,
    /// chat logs and clan data. Clearing networkInitialized stops Update, and lets the next
    /// InitNetwork register the handlers again. Stops here when _network is already null.
    /// </summary>
    private void DisposeNetworks()
    {
        PlayFabClientAPI.ForgetAllCredentials();

        RequestManager.Clear();
        MessageFromServerHandler.Clear();

        SGPlayersManager.Instance.ClearData();
        globalLogChat = null;
        privateLogChat = null;

        this.isAuthenticatedTicket = false;
        globalChatInitialized = false;
        ADDataManager.ClearAll();

        UISingleton<UIDialogManager>.Instance.HideAllActiveDialogs();

        networkInitialized = false;
        if (_network == null)
        {
            return;
        }

        _network.DisconnectAll();
        _network.Stop();
        _network = null;
    }

#endregion

#region Ping Function
    /// <summary>
    /// The result reaches the callback once: true if a command-0 reply arrives, and false if
    /// sending throws or no reply comes within timeout seconds.
    /// </summary>
    public void PingServer(string _host, int _port, Action<bool> callbackResult, float timeout)
    {
        StartCoroutine(PingServer_Coroutine(_host, _port, callbackResult, timeout));
    }

    private IEnumerator PingServer_Coroutine(string _host, int _port, Action<bool> callbackResult, float timeout)
    {
        pingingServer = true;
        float pingTimeout = 0;
        try
        {
            // The probe is a single zero byte.
            _network.SendUnconnectedMessage(new byte[1], NetUtils.MakeEndPoint(_host, _port));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            pingingServer = false;
            pingSuccess = false;
        }

        while (pingingServer)
        {
            yield return null;
            // Counts unscaled seconds between frames. With timeout 4 at 60 fps, about 240 frames
            // pass before giving up.
            pingTimeout += Time.unscaledDeltaTime;
            if (pingTimeout >= timeout)
            {
                pingSuccess = false;
                break;
            }
        }

        if (callbackResult != null)
        {
            callbackResult(pingSuccess);
        }
    }

    public void PingCheckAuth(string _host, int _port, Action<bool> callbackResult, float timeout)
    {
        StartCoroutine(PingCheckAuth_Coroutine(_host, _port, callbackResult, timeout));
    }

    /// <summary>
    /// Success is preset to true, so only the reply's second byte, a send error or the timeout can
    /// make the result false. With no connected peer, reading RemoteId throws, which is caught and
    /// reported as false.
    /// </summary>
    private IEnumerator PingCheckAuth_Coroutine(string _host, int _port, Action<bool> callbackResult, float timeout)
    {
        pingingAuth = true;
        pingAuthSuccess = true;
        float pingTimeout = 0;
        try
        {
            NetDataWriter authWriter = new NetDataWriter();
            authWriter.Put((byte)100);
            NetPeer peer = _network.FirstPeer;
            authWriter.Put(peer.RemoteId); // network check Peer Id instead of PlayfabId
            _network.SendUnconnectedMessage(authWriter, NetUtils.MakeEndPoint(_host, _port));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            pingingAuth = false;
            pingAuthSuccess = false;
        }

        while (pingingAuth)
        {
            yield return null;
            pingTimeout += Time.unscaledDeltaTime;
            if (pingTimeout >= timeout)
            {
                pingAuthSuccess = false;
                break;
            }
        }

        if (callbackResult != null)
        {
            callbackResult(pingAuthSuccess);
        }
    }
#endregion

#region On Server messages

    private void OnServerStrError(NetworkMessage netMsg)
    {
        var msg = netMsg.ReadMessage<UnityEngine.Networking.NetworkSystem.StringMessage>();
        Debug.LogError("Internal Server Error: " + msg.value);
    }

    /// <summary>
    /// The value -1 is ignored without logging. The value 101 also sets notiUserLoggedAccount.
    /// </summary>
    private void OnServerIntError(NetworkMessage netMsg)
    {
        var msg = netMsg.ReadMessage<UnityEngine.Networking.NetworkSystem.IntegerMessage>();
        if (msg.value == -1)
        {
            return;
        }
        
        Debug.LogError("Server Error! ErrorCode = " + msg.value);
        if (msg.value == 101)
        {
            notiUserLoggedAccount = true;
        }

    }

    /// <summary>
    /// Reads the int key that follows the command short. PeekInt reads the next int without
    /// consuming it, so the unit's OnCompleted still gets the whole payload. A 505 there starts a
    /// resume and still completes the unit. The unit is removed later by ProcessRequests, not here.
    /// </summary>
    private void OnReceiveResponse(NetDataReader netMsg)
    {
        int requestType = netMsg.GetInt();
        
        if (RequestManager.ContainsKey(requestType))
        {
            try
            {
                int errorCode = netMsg.PeekInt();
                if (errorCode == 505) {
                    TryResumeNetwork(0.2f);
                }

                SGURequestUnit unit = RequestManager[requestType];
                unit.OnCompleted(netMsg);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("Could not read the data of requestType = {0}", requestType);
                Debug.LogException(ex);
            }
        }
        else
        {
            Debug.LogErrorFormat("Could not found request handler for requestType = {0}", requestType);
        }
    }

    /// <summary>
    /// Creates a new handler instance per message through the type's parameterless constructor,
    /// then calls Read and Process. Each stage catches its own exceptions, so one bad message is
    /// logged and dropped without affecting later ones.
    /// </summary>
    private void OnServerEmit(LiteMessage netMsg)
    {
        MessageFromServerType messageType = (MessageFromServerType)netMsg.id;
        if (MessageFromServerHandler.ContainsKey(messageType))
        {
            bool isInit = false;
            ISGUMessageFromServer msg = null;
            try
            {
                Type type = MessageFromServerHandler[messageType];
                msg = (ISGUMessageFromServer)Activator.CreateInstance(type);
                isInit = true;
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("Could not read the data of messageType = {0}", messageType.ToString());
                Debug.LogException(ex);
                isInit = false;
            }

            if (isInit)
            {
                try
                {
                    msg.Read(netMsg.data);
                    msg.Process();
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat("Could not process message messageType = {0}", messageType.ToString());
                    Debug.LogException(ex);
                }
            }
        }
        else
        {
            Debug.LogErrorFormat("Could not found message handler for messageType = {0}", messageType.ToString());
        }
    }

#endregion

#region Network functions
    /// <summary>
    /// Returns without queuing anything when PlayFabId is empty. Otherwise the send happens in a
    /// coroutine after timeDelay seconds, and the callback later receives the parsed response, the
    /// unit's state and the unit.
    /// </summary>
    public void Request<T>(ISGURequest request, Action<T, SGURequestUnit.State, SGURequestUnit> callback = null, float timeOut = 10f, float timeDelay = 0f) where T : ISGUReceiveResponse
    {
        if (string.IsNullOrEmpty(PlayFabId)) {
            Debug.LogError("PlayFabId IsNullOrEmpty");
            return;
        }
        StartCoroutine(Request_Coroutine<T>(request, callback, timeOut, timeDelay));
    }

    /// <summary>
    /// Shared by every send method. Each use runs Reset to Send with no yield in between on the
    /// main thread, so sends never interleave in the buffer.
    /// </summary>
    private NetDataWriter _writer = new NetDataWriter();
    private IEnumerator Request_Coroutine<T>(ISGURequest request, Action<T, SGURequestUnit.State, SGURequestUnit> callback = null, float timeout = 10f, float timeDelay = 0f) where T : ISGUReceiveResponse
    {
        if (timeDelay > 0)
        {
            yield return new WaitForSeconds(timeDelay);
        }

        // Ends at once, with no callback, when there is no running manager or when another request
        // already owns the reconnect loop.
        if (_network == null || !_network.IsRunning || requestingResume)
        {
            yield break;
        }

        NetPeer peer = _network.FirstPeer;
        
        int attempRetry = 0;
        requestingResume = true;
        // Tries up to 10 reconnects 0.5 s apart, about 5 s in all, restarting a stopped manager
        // first.
        while ((peer == null || peer.ConnectionState != ConnectionState.Connected) && attempRetry < 10)
        {
            Debug.LogWarning("Lost Connection -> retry connect... Attemp = " + attempRetry);
            if (!_network.IsRunning)
            {
                _network.Start();
            }
            ConnectNetworkClient();
            yield return new WaitForSeconds(0.5f);
            peer = _network.FirstPeer;
            attempRetry++;
        }
        requestingResume = false;
        // Still not connected after the loop: without a PlayFab login the player is sent back to
        // login; with one, the network is rebuilt, but this request is not sent.
        if (peer == null || peer.ConnectionState != ConnectionState.Connected)
        {
            Debug.LogError("Could not connect to server");
            if (!PlayFabClientAPI.IsClientLoggedIn())
            {
                UIManager.ShowMessage("Network Error! Please check your network!",
                    I2.Loc.ScriptLocalization.UI_WARNING, (result) =>
                    {
                        ManualDisconnect();
                        SGSceneManager.LoadLevel("scene_login");
                        return true;
                    });
            }
            else
            {
                TryResumeNetwork(0.2f);
            }
            yield break;
        }

        SGURequestUnit requestUnit = null;
        if (callback != null)
        {
            // Wraps the callback so that parsing into T and the caller's code run inside one try.
            // An exception from either is logged instead of escaping into the receive or timeout
            // path.
            requestUnit = new SGURequestUnit(request, (rawData, unit) =>
            {
                try
                {
                    callback(SGUBaseReceiveResponse.GetResponseData<T>(rawData), unit.StateStatus, unit);
                }
                catch (Exception ex)
                {
                    Debug.LogError("Request callback error!");
                    Debug.LogException(ex);
                }

            }, timeout);
        }
        else {
            requestUnit = new SGURequestUnit(request, null, timeout);
        }

        // A unit whose Id is already pending is not registered or sent; only a log line marks it.
        // The packet is: short 1001, int id, the PlayFabId string, then the payload with a length
        // prefix when there is one. TriggerUpdate flushes it without waiting for the next
        // UpdateTime tick.
        if (AddRequest(requestUnit))
        {
            LiteMessage msg = request.GetRequestData();
            _writer.Reset();
            _writer.Put((short)1001);
            _writer.Put(msg.id);
            _writer.Put(PlayFabId);
            if (msg.data != null && msg.data.Length > 0)
            {
                _writer.PutBytesWithLength(msg.data);
            }
            peer.Send(_writer, DeliveryMethod.ReliableOrdered);
            _network.TriggerUpdate();
        }
        else
        {
            Type type = typeof(T);
            Debug.Log(string.Format("<{0}> Requesting", type.ToString()));
        }

    }

    /// <summary>
    /// Rejects null and duplicate Ids, which keeps at most one in-flight request per key.
    /// </summary>
    private bool AddRequest(SGURequestUnit unit)
    {
        if (unit == null)
        {
            return false;
        }

        if (RequestManager.ContainsKey(unit.Id))
        {
            return false;
        }

        RequestManager.Add(unit.Id, unit);
        return true;
    }

    /// <summary>
    /// Works in passes because a Dictionary cannot change while it is enumerated. It collects keys
    /// first, removes them, then raises timeouts. Because removal comes first, a timeout callback
    /// that re-sends the same request type is not rejected as a duplicate.
    /// </summary>
    private void ProcessRequests()
    {
        HashSet<int> removeKeys = null;
        List<SGURequestUnit> lstTimeoutRequest = null;
        foreach (var request in RequestManager)
        {
            if (request.Value == null)
            {
                if (removeKeys == null)
                {
                    removeKeys = new HashSet<int>();
                }
                removeKeys.Add(request.Key);
            }
            else
            {
                // A unit that has just expired is removed and queued for OnTimeout. A unit already
                // in the Timeout state is only removed, so OnTimeout is not raised for it twice.
                if (request.Value.IsTimeOut || request.Value.StateStatus == SGURequestUnit.State.Completed)
                {
                    if (removeKeys == null)
                    {
                        removeKeys = new HashSet<int>();
                    }
                    removeKeys.Add(request.Key);
                    if (request.Value.IsTimeOut)
                    {
                        if (lstTimeoutRequest == null)
                        {
                            lstTimeoutRequest = new List<SGURequestUnit>();
                        }
                        lstTimeoutRequest.Add(request.Value);
                    }
                }
                else if(request.Value.StateStatus == SGURequestUnit.State.Timeout)
                {
                    if (removeKeys == null)
                    {
                        removeKeys = new HashSet<int>();
                    }
                    removeKeys.Add(request.Key);
                }
            }

        }
        
        if (removeKeys != null && removeKeys.Count > 0)
        {
            lock (RequestManager)
            {
                foreach (var key in removeKeys)
                {
                    RequestManager.Remove(key);
                }
            }
        }
        
        if (lstTimeoutRequest != null && lstTimeoutRequest.Count > 0)
        {
            foreach (var item in lstTimeoutRequest)
            {
                item.OnTimeout();
            }
            
            // After any timeout, one auth ping checks whether the server still knows this peer. A
            // failed ping forces a full re-auth on the next connection.
            PingCheckAuth(host, port, success =>
            {
                if (!success)
                {
                    this.isAuthenticatedTicket = false;
                    TryResumeNetwork(0.2f);
                }
            }, 4f);
        }

        // Ages only the units that remain. A unit that expires here is removed on the next frame's
        // pass, so a 10 s timeout fires a frame after 10 s of accumulated unscaled time.
        float deltaTime = Time.unscaledDeltaTime;
        foreach (var request in RequestManager)
        {
            if (request.Value == null) continue;
            request.Value.Requesting(deltaTime);
        }
    }

    /// <summary>
    /// A unit that has completed but is not yet removed counts as not processing.
    /// </summary>
    public bool IsProcessingRequest(RequestType requestType)
    {
        lock (RequestManager)
        {
            if (RequestManager.ContainsKey((int)requestType) && RequestManager[(int)requestType].StateStatus == SGURequestUnit.State.Requesting)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Removes the unit without calling its callback or OnTimeout. A later response for that key is
    /// then logged as having no handler.
    /// </summary>
    public bool CancelRequest(RequestType requestType)
    {
        lock (RequestManager)
        {
            if (RequestManager.ContainsKey((int)requestType) && RequestManager[(int)requestType].StateStatus == SGURequestUnit.State.Requesting)
            {
                RequestManager.Remove((int)requestType);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Drops every pending request without notifying callers, and also hides the loading overlay.
    /// </summary>
    public void ClearRequests()
    {
        RequestManager.Clear();
        UIManager.HideLoading();
    }

    public void SendMessageToServer(ISGUFMessageToServer message)
    {
        StartCoroutine(SendMessageToServer_Coroutine(message));
    }

    /// <summary>
    /// Fire-and-forget: nothing is registered for a reply. It waits up to 10 × 0.5 s for a
    /// connection but never calls Connect itself. If none appears, it always ends in the login
    /// flow, unlike Request, which resumes while logged in.
    /// </summary>
    private IEnumerator SendMessageToServer_Coroutine(ISGUFMessageToServer message)
    {
        NetPeer peer = _network.FirstPeer;
        int attempRetry = 0;
        while ((peer == null || peer.ConnectionState != ConnectionState.Connected) && attempRetry < 10)
        {
            yield return new WaitForSeconds(0.5f);
            peer = _network.FirstPeer;
            attempRetry++;
        }
        if (peer == null || peer.ConnectionState != ConnectionState.Connected)
        {
            Debug.LogError("SMSCould not connect to server");
            UIManager.ShowMessage("Network Error! Please check your network!", "Network Error", (result) =>
            {
                ManualDisconnect();
                SGSceneManager.LoadLevel("scene_login");
                return true;
            });
            yield break;
        }
        
        LiteMessage msg = message.GetRequestData();
        _writer.Reset();
        // Unlike a request, this packet (short 1003, int id, optional length-prefixed payload)
        // carries no PlayFabId. There is no TriggerUpdate, so it waits for the manager's regular
        // update.
        _writer.Put((short)1003);
        _writer.Put(msg.id);
        if (msg.data != null && msg.data.Length > 0)
        {
            _writer.PutBytesWithLength(msg.data);
        }
        peer.Send(_writer, DeliveryMethod.ReliableOrdered);
    }

    /// <summary>
    /// The first registration for a type wins. To replace a handler, call
    /// RemoveMessageServerHandler first.
    /// </summary>
    public void AddMessageServerHandler(MessageFromServerType msgType, Type _typeClassHandler)
    {
        if (!MessageFromServerHandler.ContainsKey(msgType))
        {
            MessageFromServerHandler.Add(msgType, _typeClassHandler);
        }
    }

    public void RemoveMessageServerHandler(MessageFromServerType msgType)
    {
        MessageFromServerHandler.Remove(msgType);
    }

#endregion

#region Chat functions
    
    /// <summary>
    /// Blank or whitespace-only text, or a missing connection, drops the message silently, with no
    /// queue or retry. The sender's clan name is empty unless the player has joined a clan.
    /// </summary>
    public void SendPublicMessage(string message)
    {
        NetPeer peer = _network.FirstPeer;
        if (string.IsNullOrEmpty(message.Trim()) || peer == null || peer.ConnectionState != ConnectionState.Connected)
        {
            return;
        }

        PFLogChatInfo info = new PFLogChatInfo
        {
            n = SGPlayersManager.PlayerMe.Nickname,
            r = SGPlayersManager.PlayerMe.Rank,
            s = SGPlayersManager.PlayerMe.PlayFabId,
            m = message,
            cn = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty
        };
        SGUPublicMessage publicMessage = new SGUPublicMessage()
        {
            content = info
        };

        _writer.Reset();
        _writer.Put((short)1200);
        // The payload is the JSON of SGUPublicMessage, written as one string after the 1200
        // command. OnPublicMessage reads the same shape.
        _writer.Put(JsonWrapper.SerializeObject(publicMessage));
        peer.Send(_writer, DeliveryMethod.ReliableOrdered);
        _network.TriggerUpdate();
    }

    /// <summary>
    /// The sender is this client's PlayFabId and the receiver is the id passed in.
    /// </summary>
    public void SendPrivateMessage(string message, string to)
    {
        NetPeer peer = _network.FirstPeer;
        if (string.IsNullOrEmpty(message.Trim()) || peer == null || peer.ConnectionState != ConnectionState.Connected)
        {
            return;
        }

        SGUPrivateMessage privateMessage = new SGUPrivateMessage
        {
            sender = PlayFabId,
            receiver = to,
            message = message
        };

        _writer.Reset();
        _writer.Put((short)1201);
        _writer.Put(JsonWrapper.SerializeObject(privateMessage));
        peer.Send(_writer, DeliveryMethod.ReliableOrdered);
        _network.TriggerUpdate();
    }

    /// <summary>
    /// Also silently ignored when the player is not in a clan.
    /// </summary>
    public void SendClanMessage(string message)
    {
        NetPeer peer = _network.FirstPeer;
        if (string.IsNullOrEmpty(message.Trim()) || peer == null || peer.ConnectionState != ConnectionState.Connected || !SGPlayersManager.PlayerMe.joinedClan)
        {
            return;
        }

        SGUClanMessage clanMessage = new SGUClanMessage
        {
            senderId = SGPlayersManager.PlayerMe.PlayFabId,
            content = new ClanChatInfo
            {
                m = message
            }
        };

        _writer.Reset();
        _writer.Put((short)1202);
        _writer.Put(JsonWrapper.SerializeObject(clanMessage));
        peer.Send(_writer, DeliveryMethod.ReliableOrdered);
        _network.TriggerUpdate();
    }

    /// <summary>
    /// Incoming public chat is dropped until the global chat flag is set. Otherwise it is appended
    /// to globalLogChat.logs before listeners are notified, so handlers see it already in the log.
    /// </summary>
    private void OnPublicMessage(NetDataReader reader)
    {
        if (!globalChatInitialized || reader == null || reader.AvailableBytes <= 0)
        {
            return;
        }

        string data = reader.GetString();
        var message = JsonWrapper.DeserializeObject<SGUPublicMessage>(data);

        globalLogChat.logs.Add(message.content);
        OnReceivedPublicMessage?.Invoke(message);
    }

    /// <summary>
    /// Gated by the same global chat flag as public chat.
    /// </summary>
    private void OnPrivateMessage(NetDataReader reader)
    {
        if (!globalChatInitialized || reader == null || reader.AvailableBytes <= 0)
        {
            return;
        }

        string data = reader.GetString();
        var message = JsonWrapper.DeserializeObject<SGUPrivateMessage>(data);

        // Add To Private Log Chat
        privateLogChat.Add(message);
        OnReceivedPrivateMessage?.Invoke(message);
    }

    /// <summary>
    /// Gated instead on the clan log existing, so clan chat that arrives before that log is loaded
    /// is dropped.
    /// </summary>
    private void OnClanMessage(NetDataReader reader)
    {
        if (ADDataManager.myClanLogChat == null || reader == null || reader.AvailableBytes <= 0)
        {
            return;
        }

        string data = reader.GetString();
        var message = JsonWrapper.DeserializeObject<SGUClanMessage>(data);

        // Add To Clan Log Chat
        ADDataManager.myClanLogChat.Add(message.content);
        OnReceivedClanMessage?.Invoke(message);
    }

#endregion
    
}
