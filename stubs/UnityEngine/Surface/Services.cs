// Stand-in for Unity's services: Analytics (AnalyticsEvent logs to the console), Ads (Advertisement: every ad is watched to the end), and the render-pipeline settings QualitySettingMenu sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }
    public enum AdvertisingNetwork { None, UnityAds }
    public enum AcquisitionType { Soft, Premium }
    public enum StoreType { Soft, Premium }
    public enum ScreenName { None }
    public enum ShareType { None }

    /// <summary>Each standard event is written to the console as a line "Analytics: name {key=value, ...}".</summary>
    public static class AnalyticsEvent
    {
        static AnalyticsResult Send(string name, IDictionary<string, object> data)
        {
            string body = data == null ? "" : " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}";
            Debug.Log("Analytics: " + name + body);
            // This always returns Ok and nothing leaves the device. Unity's version sends the
            // event and can report results such as NotInitialized or TooManyRequests.
            return AnalyticsResult.Ok;
        }
        static IDictionary<string, object> D(IDictionary<string, object> extra, params (string k, object v)[] fields)
        {
            var d = new Dictionary<string, object>();
            foreach (var f in fields) if (f.v != null) d[f.k] = f.v;
            if (extra != null) foreach (var kv in extra) d[kv.Key] = kv.Value;
            return d;
        }

        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null) { return Send(eventName, eventData); }
        public static AnalyticsResult AdComplete(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null)
        { return Send("ad_complete", D(eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId))); }
        public static AnalyticsResult AdOffer(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null)
        { return Send("ad_offer", D(eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId))); }
        public static AnalyticsResult AdSkip(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null)
        { return Send("ad_skip", D(eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId))); }
        public static AnalyticsResult AdStart(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null)
        { return Send("ad_start", D(eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId))); }
        public static AnalyticsResult ChatMessageSent(IDictionary<string, object> eventData = null) { return Send("chat_msg_sent", eventData); }
        public static AnalyticsResult FirstInteraction(string actionId = null, IDictionary<string, object> eventData = null) { return Send("first_interaction", D(eventData, ("action_id", actionId))); }
        public static AnalyticsResult IAPTransaction(string transactionContext, float price, string itemId, string itemType = null, string level = null, string transactionId = null, IDictionary<string, object> eventData = null)
        { return Send("iap_transaction", D(eventData, ("transaction_context", transactionContext), ("price", price), ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId))); }
        public static AnalyticsResult ItemAcquired(AcquisitionType currencyType, string transactionContext, float amount, string itemId, float balance, string itemType = null, string level = null, string transactionId = null, IDictionary<string, object> eventData = null)
        { return Send("item_acquired", D(eventData, ("currency_type", currencyType), ("transaction_context", transactionContext), ("amount", amount), ("item_id", itemId), ("balance", balance), ("item_type", itemType), ("level", level), ("transaction_id", transactionId))); }
        public static AnalyticsResult LevelUp(int newLevelIndex, IDictionary<string, object> eventData = null) { return Send("level_up", D(eventData, ("new_level_index", newLevelIndex))); }
        public static AnalyticsResult ScreenVisit(ScreenName screenName, IDictionary<string, object> eventData = null) { return Send("screen_visit", D(eventData, ("screen_name", screenName))); }
        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null) { return Send("screen_visit", D(eventData, ("screen_name", screenName))); }
        public static AnalyticsResult SocialShare(ShareType shareType, string socialNetwork, string senderId = null, string recipientId = null, IDictionary<string, object> eventData = null)
        { return Send("social_share", D(eventData, ("share_type", shareType), ("social_network", socialNetwork), ("sender_id", senderId), ("recipient_id", recipientId))); }
        public static AnalyticsResult StoreItemClick(StoreType storeType, string itemId, string itemName = null, IDictionary<string, object> eventData = null)
        { return Send("store_item_click", D(eventData, ("type", storeType), ("item_id", itemId), ("item_name", itemName))); }
        public static AnalyticsResult StoreOpened(StoreType storeType, IDictionary<string, object> eventData = null) { return Send("store_opened", D(eventData, ("type", storeType))); }
        public static AnalyticsResult TutorialComplete(string tutorialId = null, IDictionary<string, object> eventData = null) { return Send("tutorial_complete", D(eventData, ("tutorial_id", tutorialId))); }
        public static AnalyticsResult TutorialStart(string tutorialId = null, IDictionary<string, object> eventData = null) { return Send("tutorial_start", D(eventData, ("tutorial_id", tutorialId))); }
        public static AnalyticsResult TutorialStep(int stepIndex, string tutorialId = null, IDictionary<string, object> eventData = null) { return Send("tutorial_step", D(eventData, ("step_index", stepIndex), ("tutorial_id", tutorialId))); }
        public static AnalyticsResult UserSignup(string authorizationNetwork, IDictionary<string, object> eventData = null) { return Send("user_signup", D(eventData, ("authorization_network", authorizationNetwork))); }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Unity Ads: initialized and always ready; showing an ad reports it watched to the end (Finished).</summary>
    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        /// <summary>
        /// testMode is ignored and initialization is immediate, whereas Unity first connects to the
        /// ads service.
        /// </summary>
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; Debug.Log("Advertisement: initialized " + gameId); }
        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement: ad " + (placementId ?? "default") + " watched");
            // The callback runs before Show returns, always with Finished. Unity calls it only
            // after the ad closes, and Skipped or Failed are also possible.
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Rendering
{
    public abstract class RenderPipelineAsset : ScriptableObject { }

    public static class GraphicsSettings
    {
        public static RenderPipelineAsset renderPipelineAsset { get; set; }
    }
}

namespace UnityEngine.Experimental.Rendering.LightweightPipeline
{
    public class LightweightPipelineAsset : UnityEngine.Rendering.RenderPipelineAsset { }
}
