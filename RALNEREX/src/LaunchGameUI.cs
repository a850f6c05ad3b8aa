/*
 * Sets up the launch screen and checks the game status read from PlayFab title data during login.
 * Awake sets the frame rate and version label, and Start turns on the asset download and
 * authentication UIs. GetGameStatus checks title data in order: maintenance, then client version,
 * then an optional newer server build patch.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using Pathfinding.Serialization.JsonFx;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// JSON shape stored in title data under the network singleton's serverTitleData key.
/// </summary>
[Serializable]
public class PFGameStatus
{
    public int maintain;

    public string clientVersion;

    public string serverVersion;
}

public class LaunchGameUI : ManualSingletonMono<LaunchGameUI>
{
    private enum StatusHost
    {
        OK,
        NO_INTERNET,
        IN_MAINTAIN,
        VERSION_MIS_MATCH,
        DEST_HOST_NOT_FOUND
    }

    public GameAuthenUI gameAuthUI;

    public DownloadAssetUI downloadAssetUI;

    public Text lbVersion;

    private bool tokenSent;

    public override void Awake()
    {
        base.Awake();
        // Any nonzero "FrameRate" preference gives 30 fps; the default 0 gives 60.
        Application.targetFrameRate = ((PlayerPrefs.GetInt("FrameRate", 0) != 0) ? 30 : 60);
        lbVersion.text = I2.Loc.ScriptLocalization.UI_VERSION + " " + Application.version + RALNEREX.PlatformUtils.GetBundleVersionCode();
    }

    private void Start()
    {
        downloadAssetUI.gameObject.SetActive(value: true);
        gameAuthUI.gameObject.SetActive(value: true);
        // The mode label is shown only in the DEV environment.
        UIManager.Instance.lbMode.gameObject.SetActive(ManualSingletonMono<SGUNet>.instance.serverEnv == SGUNet.ServerEnvironment.DEV);
    }

    private void Update()
    {
    }

    public GameStatus GetGameStatus(Dictionary<string, string> titleData)
    {
        // A missing key leaves every check skipped and returns NORMAL.
        if (titleData.ContainsKey(ManualSingletonMono<SGUNet>.instance.serverTitleData))
        {
            string json = titleData[ManualSingletonMono<SGUNet>.instance.serverTitleData];
            PFGameStatus pFGameStatus = JsonWrapper.DeserializeObject<PFGameStatus>(json);
            // Maintenance hides and stops the authentication UI, then shows a message whose button
            // quits the application.
            if (pFGameStatus.maintain == 1)
            {
                gameAuthUI.gameObject.SetActive(value: false);
                gameAuthUI.StopAllCoroutines();
                UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_SERVER_MAINTENANCE, I2.Loc.ScriptLocalization.UI_EMERGENCY_MAINTANCE, delegate
                {
                    Application.Quit();
                    return true;
                });
                return GameStatus.MAINTAIN;
            }
            // Client versions are compared exactly after trimming whitespace, so any difference
            // counts as a mismatch. The message button opens the store page for this app and then
            // quits.
            if (!pFGameStatus.clientVersion.Trim().Equals(ManualSingletonMono<SGUNet>.instance.clientVersion.Trim()))
            {
                gameAuthUI.StopAllCoroutines();
                gameAuthUI.gameObject.SetActive(value: false);
                UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_OLD_VERSION, I2.Loc.ScriptLocalization.UI_UPDATE, delegate
                {
                    Application.OpenURL($"market://details?id={Application.identifier}");
                    Application.Quit();
                    return true;
                });
                return GameStatus.VERSION_MISMATCH;
            }
            // Both versions must contain a dot, since Substring with a LastIndexOf of -1 throws.
            // Only the part after the last dot is compared, and only when the parts before it
            // match exactly. For example, server "1.2.7" and build "1.2.5" share "1.2", and 7 > 5
            // makes the build version "1.2.7". A patch that fails to parse counts as 0.
            if (!string.IsNullOrEmpty(pFGameStatus.serverVersion))
            {
                int serverDot = pFGameStatus.serverVersion.LastIndexOf('.');
                string serverPrefix = pFGameStatus.serverVersion.Substring(0, serverDot);
                int buildDot = ManualSingletonMono<SGUNet>.Instance.buildVersion.LastIndexOf('.');
                string buildPrefix = ManualSingletonMono<SGUNet>.Instance.buildVersion.Substring(0, buildDot);
                if (serverPrefix.Equals(buildPrefix))
                {
                    string serverPatchText = pFGameStatus.serverVersion.Substring(serverDot + 1, pFGameStatus.serverVersion.Length - serverDot - 1);
                    string buildPatchText = ManualSingletonMono<SGUNet>.Instance.buildVersion.Substring(buildDot + 1, ManualSingletonMono<SGUNet>.Instance.buildVersion.Length - buildDot - 1);
                    int.TryParse(serverPatchText, out var serverPatch);
                    int.TryParse(buildPatchText, out var buildPatch);
                    if (serverPatch > buildPatch)
                    {
                        ManualSingletonMono<SGUNet>.Instance.buildVersion = pFGameStatus.serverVersion;
                    }
                }
                Debug.LogWarning("serverVersion = " + pFGameStatus.serverVersion);
            }
        }
        return GameStatus.NORMAL;
    }
}
