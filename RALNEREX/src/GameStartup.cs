/*
 * Shows loading progress while the login scene loads, after a check for the external-storage read
 * permission on startup. Without the permission, a popup is shown, and its OK button requests the
 * permission and then starts the same load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStartup : MonoBehaviour
{
    public GameObject popupRequestPermission;

    public Slider loadingSlider;

    public Text textPercent;

    private IEnumerator Start()
    {
        // Waits one frame before checking the permission.
        yield return null;
        AndroidRuntimePermissions.Permission permission = AndroidRuntimePermissions.Permission.Denied;
        permission = AndroidRuntimePermissions.CheckPermission("android.permission.READ_EXTERNAL_STORAGE");
        // Any result other than Granted shows the popup instead of loading.
        if (permission != AndroidRuntimePermissions.Permission.Granted)
        {
            popupRequestPermission.SetActive(value: true);
        }
        else
        {
            StartCoroutine(LoadAsyncScene());
        }
    }

    private IEnumerator LoadAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene_login");
        while (!asyncLoad.isDone)
        {
            float progress = asyncLoad.progress;
            // Unity reports at most 0.9 until activation, so 0.9 or more is shown as full; for
            // example, 0.45 shows "45%" and 0.9 shows "100%".
            progress = ((progress >= 0.9f) ? 1f : progress);
            loadingSlider.value = progress;
            textPercent.text = (progress * 100f).ToString("0") + "%";
            yield return null;
        }
    }

    public void OnClickedOk()
    {
        popupRequestPermission.SetActive(value: false);
        AndroidRuntimePermissions.RequestPermission("android.permission.READ_EXTERNAL_STORAGE");
        // The load starts right after the request and does not wait for the user's answer.
        StartCoroutine(LoadAsyncScene());
    }
}
