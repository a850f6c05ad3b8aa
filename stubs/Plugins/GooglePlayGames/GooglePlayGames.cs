// Stand-in for Google Play Games plugin (GooglePlayGames, .BasicApi): configured and activated, but no one is ever signed in.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool RequestServerAuthCode { get; private set; }
        public bool RequestEmail { get; private set; }
        public string[] Scopes { get; private set; }

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration { Scopes = new string[0] };

            public Builder AddOauthScope(string scope)
            {
                string[] s = config.Scopes;
                Array.Resize(ref s, s.Length + 1);
                s[s.Length - 1] = scope;
                config.Scopes = s;
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh) { config.RequestServerAuthCode = true; return this; }
            public Builder RequestEmail() { config.RequestEmail = true; return this; }
            public PlayGamesClientConfiguration Build() { return config; }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform s_Instance;
        PlayGamesClientConfiguration configuration;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return s_Instance ?? (s_Instance = new PlayGamesPlatform()); } }

        public static void InitializeInstance(PlayGamesClientConfiguration config) { Instance.configuration = config; }
        public static PlayGamesPlatform Activate() { return Instance; }

        public bool IsAuthenticated() { return false; }

        // There is no Google account on this machine: sign-in fails.
        public void Authenticate(Action<bool> callback, bool silent)
        {
            if (DebugLogEnabled) Debug.Log("[GPGS] sign-in: not signed in");
            if (callback != null) callback(false);
        }

        public void SignOut() { }
        public string GetServerAuthCode() { return null; }
        public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback) { if (callback != null) callback(null); }
    }
}
