/*
 * Keeps one persistent Firebase component that turns on analytics, tags the user and prepares
 * dynamic links. Awake keeps the first instance in Instance across scene loads. Start checks
 * Firebase dependencies, fixing them asynchronously if needed, before InitializeFirebase runs.
 * InitializeFirebase builds dynamicLinkComp and subscribes OnDynamicLink, which stores each
 * incoming link's URL in dynamicLinkReceived. GetShortLinkAsync and GetLongLink both read
 * dynamicLinkComp, so InitializeFirebase must have run before either is called.
 */
using Firebase;
using UnityEngine;
using Firebase.DynamicLinks;
using System;
using System.Threading.Tasks;
using Firebase.Analytics;
using System.Collections.Generic;

public class SGFirebaseAPI : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, and later copies never replace it.
    /// </summary>
    public static SGFirebaseAPI Instance;

    public DynamicLinkComponents dynamicLinkComp;
    public string dynamicLinksDomain;
    public string baseLink = "https://game-links.example";
    public ShortDynamicLink shortLink;

    /// <summary>
    /// Starts as unavailable, so nothing counts as ready until Start has checked the dependencies.
    /// </summary>
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    [HideInInspector]
    public string dynamicLinkReceived;

    /// <summary>
    /// Ensures that the instance is stored.
    /// </summary>
    private void Awake()
    {
        // A second copy, for example one created when the scene holding this object reloads,
        // removes only this component at once and leaves its GameObject in place.
        if (Instance != null)
        {
            DestroyImmediate(this);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    // When the app starts, check to make sure that we have
    // the required dependencies to use Firebase, and if not,
    // add them if possible.
    public void Start()
    {
        // If dependencies are missing, they are fixed asynchronously and Firebase is initialised
        // from the continuation, which runs on Unity's main thread.
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        else
        {
            InitializeFirebase();
        }
    }

    /// <summary>
    /// Initializes firebase
    /// </summary>
    private void InitializeFirebase()
    {
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        string signup_method;

        // The sign-up method is fixed to Google for every user.
        signup_method = "Google";

        FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, signup_method);

        // Uses the PlayFab id when a local player exists. Otherwise it joins the device model and
        // name and replaces spaces, so model "A B" and name "C D" give A_B_C_D.
        string userId = SGPlayersManager.PlayerMe != null ? SGPlayersManager.PlayerMe.PlayFabId : (SystemInfo.deviceModel + "_" + SystemInfo.deviceName).Replace(" ", "_");

        FirebaseAnalytics.SetUserId(userId);

        string bundleId = Application.identifier;

        this.dynamicLinkComp = new DynamicLinkComponents(new Uri(baseLink), dynamicLinksDomain);
        // iOS and Android both take the app's bundle identifier as their package id.
        this.dynamicLinkComp.IOSParameters = new IOSParameters(bundleId);
        this.dynamicLinkComp.AndroidParameters = new AndroidParameters(bundleId);

        // The handler is removed in OnDestroy, so the static event stops calling this component
        // after it is destroyed.
        DynamicLinks.DynamicLinkReceived += OnDynamicLink;
    }

    void OnDestroy()
    {
        DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
    }

    public Task<ShortDynamicLink> GetShortLinkAsync()
    {
        DynamicLinkOptions options = new DynamicLinkOptions();

        return GetShortLinkAsync(options);
    }

    private Task<ShortDynamicLink> GetShortLinkAsync(DynamicLinkOptions options)
    {
        // The continuation logs the outcome and stores a successful result in shortLink before
        // passing it on to the caller.
        return DynamicLinks.GetShortLinkAsync(dynamicLinkComp, options).ContinueWith(task =>
        {
            if (task.IsCanceled)
            {
                Debug.Log("Short link creation canceled");
            }
            else if (task.IsFaulted)
            {
                Debug.Log(string.Format("Short link creation failed {0}", task.Exception.ToString()));
            }
            else
            {
                shortLink = task.Result;
                Debug.Log(string.Format("Generated short link {0}", shortLink.Url));

                List<string> warnings = new List<string>(shortLink.Warnings);
                if (warnings.Count > 0)
                {
                    Debug.Log("Warnings:");
                    foreach (string warning in warnings)
                    {
                        Debug.Log("  " + warning);
                    }
                }
            }

            return task.Result;
        });
    }

    /// <summary>
    /// Reads the long link from dynamicLinkComp and, unlike GetShortLinkAsync, returns it
    /// synchronously.
    /// </summary>
    public Uri GetLongLink()
    {
        return dynamicLinkComp.LongDynamicLink;
    }

    private void OnDynamicLink(object sender, EventArgs args)
    {
        var receivedDynamicLinkEventArgs = args as ReceivedDynamicLinkEventArgs;
        // Keeps only the text of the most recent link, so each new link overwrites the previous
        // one.
        dynamicLinkReceived = receivedDynamicLinkEventArgs.ReceivedDynamicLink.Url.OriginalString;
    }
}
