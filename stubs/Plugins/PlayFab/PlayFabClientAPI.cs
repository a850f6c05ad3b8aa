// Stands in for the PlayFab SDK's PlayFabClientAPI: each call is answered by the in-process PlayFabStandIn backend.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// Callbacks are invoked synchronously, before the call returns (the real SDK answers on a later frame).
    /// </summary>
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return PlayFabStandIn.IsLoggedIn;
        }

        public static void ForgetAllCredentials()
        {
            PlayFabStandIn.Logout();
        }

        /// <summary>
        /// extraHeaders is ignored by this call and by every other call in this stub, whereas the
        /// PlayFab SDK adds those headers to the HTTP request it sends.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithCustomID", request, () => PlayFabStandIn.Login("CustomId", request.CustomId, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithAndroidDeviceID", request, () => PlayFabStandIn.Login("AndroidDeviceId", request.AndroidDeviceId, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithIOSDeviceID", request, () => PlayFabStandIn.Login("IOSDeviceId", request.DeviceId, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithGameCenter", request, () => PlayFabStandIn.Login("GameCenter", request.PlayerId, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithFacebook", request, () => PlayFabStandIn.Login("Facebook", request.AccessToken, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LoginWithGoogleAccount", request, () => PlayFabStandIn.Login("Google", request.ServerAuthCode, request.CreateAccount, request.InfoRequestParameters, request.LoginTitlePlayerAccountEntity), resultCallback, errorCallback, customData);
        }

        public static void LinkCustomID(LinkCustomIDRequest request, Action<LinkCustomIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LinkCustomID", request, () => { PlayFabStandIn.Link("CustomId", request.CustomId, request.ForceLink); return new LinkCustomIDResult(); }, resultCallback, errorCallback, customData);
        }

        public static void LinkGoogleAccount(LinkGoogleAccountRequest request, Action<LinkGoogleAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LinkGoogleAccount", request, () => { PlayFabStandIn.Link("Google", request.ServerAuthCode, request.ForceLink); return new LinkGoogleAccountResult(); }, resultCallback, errorCallback, customData);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LinkFacebookAccount", request, () => { PlayFabStandIn.Link("Facebook", request.AccessToken, request.ForceLink); return new LinkFacebookAccountResult(); }, resultCallback, errorCallback, customData);
        }

        public static void LinkIOSDeviceID(LinkIOSDeviceIDRequest request, Action<LinkIOSDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/LinkIOSDeviceID", request, () => { PlayFabStandIn.Link("IOSDeviceId", request.DeviceId, request.ForceLink); return new LinkIOSDeviceIDResult(); }, resultCallback, errorCallback, customData);
        }

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetPlayerCombinedInfo", request, () =>
            {
                var p = PlayFabStandIn.Find(request.PlayFabId);
                return new GetPlayerCombinedInfoResult { PlayFabId = p.PlayFabId, InfoResultPayload = PlayFabStandIn.Payload(p, request.InfoRequestParameters) };
            }, resultCallback, errorCallback, customData);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetUserData", request, () =>
            {
                var p = PlayFabStandIn.Find(request.PlayFabId);
                return new GetUserDataResult { Data = PlayFabStandIn.Pick(p.UserData, request.Keys), DataVersion = p.UserDataVersion };
            }, resultCallback, errorCallback, customData);
        }

        public static void GetUserReadOnlyData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetUserReadOnlyData", request, () =>
            {
                var p = PlayFabStandIn.Find(request.PlayFabId);
                return new GetUserDataResult { Data = PlayFabStandIn.Pick(PlayFabServerStandIn.ReadOnlyData(p), request.Keys), DataVersion = p.ReadOnlyDataVersion };
            }, resultCallback, errorCallback, customData);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/UpdateUserData", request, () => new UpdateUserDataResult { DataVersion = PlayFabStandIn.UpdateUserData(request.Data, request.KeysToRemove, request.Permission) }, resultCallback, errorCallback, customData);
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetUserInventory", request, () => PlayFabStandIn.Inventory(), resultCallback, errorCallback, customData);
        }

        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetCatalogItems", request, () => new GetCatalogItemsResult { Catalog = PlayFabStandIn.Catalog(request.CatalogVersion) }, resultCallback, errorCallback, customData);
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetLeaderboardAroundPlayer", request, () => new GetLeaderboardAroundPlayerResult { Leaderboard = PlayFabStandIn.LeaderboardAround(request.PlayFabId, request.StatisticName, request.MaxResultsCount) }, resultCallback, errorCallback, customData);
        }

        public static void GetTitleNews(GetTitleNewsRequest request, Action<GetTitleNewsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/GetTitleNews", request, () => new GetTitleNewsResult { News = PlayFabStandIn.News(request.Count) }, resultCallback, errorCallback, customData);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/UpdateUserTitleDisplayName", request, () => new UpdateUserTitleDisplayNameResult { DisplayName = PlayFabStandIn.SetDisplayName(request.DisplayName) }, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// Answers the game-server stand-in on this machine: GAME_SERVER_HOST (default 127.0.0.1) and
        /// GAME_SERVER_PORT (default 9000).
        /// </summary>
        public static void Matchmake(MatchmakeRequest request, Action<MatchmakeResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/Matchmake", request, () =>
            {
                // Nothing in the request is read here. Every match goes to the same local address,
                // and the lobby ID is built from the port. The PlayFab matchmaker instead picks a
                // server by the request's game mode, build version and region.
                var me = PlayFabStandIn.Me();
                string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
                string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
                int portNumber = string.IsNullOrEmpty(port) ? 9000 : int.Parse(port);
                Console.WriteLine("[PlayFab] matchmake -> " + (string.IsNullOrEmpty(host) ? "127.0.0.1" : host) + ":" + portNumber);
                return new MatchmakeResult
                {
                    LobbyID = "lobby-" + portNumber,
                    ServerPublicDNSName = string.IsNullOrEmpty(host) ? "127.0.0.1" : host,
                    ServerPort = portNumber,
                    Ticket = me.PlayFabId + "-" + Guid.NewGuid().ToString("N")
                };
            }, resultCallback, errorCallback, customData);
        }

        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/WritePlayerEvent", request, () =>
            {
                var me = PlayFabStandIn.Me();
                Console.WriteLine("[PlayFab] event " + me.PlayFabId + " " + request.EventName + " " + Json.JsonWrapper.SerializeObject(request.Body));
                me.Events.Add(request);
                PlayFabStandIn.Save();
                return new WriteEventResponse { EventId = Guid.NewGuid().ToString("N") };
            }, resultCallback, errorCallback, customData);
        }

        /// <summary>
        /// Every receipt is refused: billing answers unpaid.
        /// </summary>
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call<ValidateGooglePlayPurchaseResult>("/Client/ValidateGooglePlayPurchase", request, () =>
            {
                PlayFabStandIn.Me();
                throw PlayFabStandIn.Fail(PlayFabErrorCode.InvalidReceipt, "Receipt is not valid");
            }, resultCallback, errorCallback, customData);
        }

        public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request, Action<AndroidDevicePushNotificationRegistrationResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            PlayFabStandIn.Call("/Client/AndroidDevicePushNotificationRegistration", request, () =>
            {
                var me = PlayFabStandIn.Me();
                me.PushDeviceToken = request.DeviceToken;
                PlayFabStandIn.Save();
                Console.WriteLine("[PlayFab] push token registered for " + me.PlayFabId);
                return new AndroidDevicePushNotificationRegistrationResult();
            }, resultCallback, errorCallback, customData);
        }
    }
}
