// Stand-in for the Firebase SDK (Firebase, .Analytics, .Messaging, .DynamicLinks): dependencies are there, analytics go to the console,
// messaging hands each install its registration token, short links are made here; no push message or link ever arrives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
        public static Task FixDependenciesAsync() { return Task.CompletedTask; }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; private set; }
        public object Value { get; private set; }

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public override string ToString() { return Name + "=" + Value; }
    }

    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled) { Debug.Log("[Firebase] analytics collection " + (enabled ? "on" : "off")); }
        public static void SetUserProperty(string name, string property) { Debug.Log("[Firebase] user property " + name + "=" + property); }
        public static void SetUserId(string userId) { Debug.Log("[Firebase] user id " + userId); }
        public static void SetCurrentScreen(string screenName, string screenClass) { Debug.Log("[Firebase] screen " + screenName + " (" + screenClass + ")"); }
        public static void LogEvent(string name) { Debug.Log("[Firebase] event " + name); }
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Firebase] event " + name + " " + string.Join(", ", parameters.Select(p => p.ToString())));
        }
    }
}

namespace Firebase.Messaging
{
    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public class FirebaseMessage
    {
        public IDictionary<string, string> Data { get; set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    // There is no push service here: a new TokenReceived handler gets this install's registration token (as the SDK
    // raises it once messaging starts), and no message is ever received.
    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { tokenReceived += value; value(null, new TokenReceivedEventArgs(Token)); }
            remove { tokenReceived -= value; }
        }
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>One token an install: a hash of the app id and its data folder.</summary>
        public static string Token
        {
            get
            {
                byte[] h = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Application.identifier + "/" + Application.persistentDataPath));
                return Convert.ToBase64String(h).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }
    }
}

namespace Firebase.DynamicLinks
{
    public class IOSParameters
    {
        public string BundleId { get; private set; }
        public IOSParameters(string bundleId) { BundleId = bundleId; }
    }

    public class AndroidParameters
    {
        public string PackageName { get; private set; }
        public AndroidParameters(string packageName) { PackageName = packageName; }
    }

    public class DynamicLinkComponents
    {
        public Uri Link { get; private set; }
        public string DynamicLinkPrefix { get; private set; }
        public IOSParameters IOSParameters { get; set; }
        public AndroidParameters AndroidParameters { get; set; }

        public DynamicLinkComponents(Uri link, string dynamicLinkPrefix) { Link = link; DynamicLinkPrefix = dynamicLinkPrefix; }

        // The long form: the prefix with the target link (and the app ids) as query parameters.
        public Uri LongDynamicLink
        {
            get
            {
                string q = "?link=" + Uri.EscapeDataString(Link.ToString());
                if (AndroidParameters != null) q += "&apn=" + Uri.EscapeDataString(AndroidParameters.PackageName ?? "");
                if (IOSParameters != null) q += "&ibi=" + Uri.EscapeDataString(IOSParameters.BundleId ?? "");
                return new Uri(DynamicLinkPrefix.TrimEnd('/') + "/" + q);
            }
        }
    }

    public class DynamicLinkOptions
    {
    }

    public class ShortDynamicLink
    {
        public Uri Url { get; set; }
        public IEnumerable<string> Warnings { get; set; }
    }

    public class ReceivedDynamicLink
    {
        public Uri Url { get; set; }
    }

    public class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLink ReceivedDynamicLink { get; set; }
    }

    // Firebase's link service is not here: a short link is the prefix and a short hash of the long link, made at once.
    // No link ever opens the app.
    public static class DynamicLinks
    {
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;

        public static Task<ShortDynamicLink> GetShortLinkAsync(DynamicLinkComponents components, DynamicLinkOptions options)
        {
            Uri longLink = components.LongDynamicLink;
            byte[] h = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(longLink.ToString()));
            string suffix = Convert.ToBase64String(h, 0, 6).Replace('+', '-').Replace('/', '_');
            return Task.FromResult(new ShortDynamicLink { Url = new Uri(components.DynamicLinkPrefix.TrimEnd('/') + "/" + suffix), Warnings = new string[0] });
        }
    }
}
