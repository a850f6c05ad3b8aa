// Stand-in for Google Play Games plugin (GooglePlayGames, .BasicApi): configured and activated; the Google account that the
// setting GPGS_ACCOUNT names signs in (its name is the server auth code PlayFab redeems), without it no one is signed in.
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

        string signedIn;

        public bool IsAuthenticated() { return signedIn != null; }

        // The machine's Google account is the one GPGS_ACCOUNT names; without it sign-in fails.
        public void Authenticate(Action<bool> callback, bool silent)
        {
            string account = Environment.GetEnvironmentVariable("GPGS_ACCOUNT");
            signedIn = string.IsNullOrEmpty(account) ? null : account;
            if (DebugLogEnabled) Debug.Log("[GPGS] sign-in: " + (signedIn ?? "not signed in"));
            if (callback != null) callback(signedIn != null);
        }

        public void SignOut() { signedIn = null; }
        public string GetServerAuthCode() { return signedIn; }
        public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback) { if (callback != null) callback(signedIn); }
    }
}
