/*
 * Runs the startup download screen. Start waits one frame, shows the checking label, loads the
 * local configs and starts the bundle manager's config download as its own coroutine. It does not
 * wait for that coroutine: it hides the progress widgets and begins the launch auth check straight
 * away. ShowProgressBar turns download operations into a fill amount, a percentage label and a
 * status text.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownloadAssetUI : MonoBehaviour
{
    public GameObject progressContent;

    public Image downloadProgressBar;

    public Text lbProgress;
    public Text lbTotalDownload;

    /// <summary>
    /// Each download counts for one sixth of the bar, whatever the length of the array passed in.
    /// </summary>
    int totalDownloadAsset = 6;

    IEnumerator Start()
    {
        yield return null;

        lbTotalDownload.text = ScriptLocalization.UI_CHECKING_DOWNLOADABLE_CONTENT___ + "...";
        lbTotalDownload.gameObject.SetActive(true);

        SGConfigManager.LoadAllConfigLocal();

        try
        {
            DownloadAssetOperation downloadAssetOperation = new DownloadAssetOperation();
            StartCoroutine(ManualSingletonMono<ADBundleManager>.Instance.DownloadConfigs(downloadAssetOperation));
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        if (progressContent != null)
        {
            progressContent.SetActive(false);
        }

        if (lbTotalDownload != null)
        {
            lbTotalDownload.gameObject.SetActive(false);
        }

        ManualSingletonMono<LaunchGameUI>.Instance.gameAuthUI.CheckAuthOnLaunch();
    }

    public void ShowProgressBar(DownloadAssetOperation[] downloads)
    {
        float totalProgress = 0f;
        // With six downloads, two finished and one halfway, the total is 2/6 + 0.5/6 ≈ 0.4167,
        // shown as "41.7%".
        float valueBar = 1f / totalDownloadAsset;

        for (int i = 0; i < downloads.Length; i++)
        {
            totalProgress += downloads[i].isDone ? valueBar : valueBar * downloads[i].downloadProgress;
        }

        // The bar and percentage appear only once some progress exists; until then the label keeps
        // the checking text.
        progressContent.SetActive(totalProgress > 0);

        lbProgress.gameObject.SetActive(totalProgress > 0);

        downloadProgressBar.fillAmount = totalProgress;
        lbProgress.text = Math.Round((totalProgress * 100), 1) + "%";

        lbTotalDownload.text = totalProgress > 0 ? $"{ScriptLocalization.UI_DOWNLOAD}..." : ScriptLocalization.UI_CHECKING_DOWNLOADABLE_CONTENT___ + "...";
    }

    /// <summary>
    /// After the message is dismissed, the login scene is loaded again.
    /// </summary>
    private void ShowErrorDownload()
    {
        UIManager.ShowMessage("Download resources failed! Please check your network and try again!", (MessageBox.DialogResult cb) =>
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("scene_login");
            return true;
        });
    }
}
