// Stand-in for the Firebase SDK (Firebase, .Analytics, .Messaging, .DynamicLinks): dependencies are there, analytics go to the console, no push token or link ever arrives.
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

    // There is no push service here, so neither event is raised.
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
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

    // Short links need Firebase's service, which is not here: the task faults. No link ever opens the app.
    public static class DynamicLinks
    {
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;

        public static Task<ShortDynamicLink> GetShortLinkAsync(DynamicLinkComponents components, DynamicLinkOptions options)
        {
            return Task.FromException<ShortDynamicLink>(new InvalidOperationException("Firebase Dynamic Links service is not available"));
        }
    }
}
