/*
 * Keeps the last awakened instance in a static field and initializes Unity Ads once, at Start,
 * with gameId and test mode off. ShowAd plays the rewarded placement, or reports Failed at once
 * when it is not ready.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>Shows rewarded video ads through Unity Ads and hands the result to the caller.</summary>
public class UnityAdsManager : MonoBehaviour
{
    public static UnityAdsManager instance;
    public string gameId = string.Empty;
    public string placementId = "rewardedVideo";

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(gameId, false);
    }

    private void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ShowAd(Action<ShowResult> callback)
    {
        if (!Advertisement.IsReady(placementId))
        {
            // The callback may be null, and then an unready ad is skipped silently.
            if (callback != null)
                callback(ShowResult.Failed);
            return;
        }
        Advertisement.Show(placementId, new ShowOptions { resultCallback = callback });
    }
}
