/*
 * Logs a PlayFab error with its message, its numeric code and every detail message, then reacts to
 * three codes. Service unavailable and not authenticated both show a message whose callback
 * returns to the login scene, and only the first also disconnects the SGUNet connection. A taken
 * name shows a notice, and any other code is only logged.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

using PlayFab;

public class PlayFabErrorHandler
{
    public static void HandlePlayFabError(PlayFabError error)
    {
        Debug.LogError(error.ErrorMessage);
        Debug.Log("ErrorCode = " + (int)error.Error);
        // ErrorDetails maps each key to a list of messages and may be null, so it is checked
        // before looping.
        if (error.ErrorDetails != null)
        {
            foreach (var errorDetail in error.ErrorDetails)
            {
                foreach (var message in errorDetail.Value)
                {
                    Debug.LogError(message);
                }
            }
        }

        if (error.Error == PlayFabErrorCode.ServiceUnavailable)
        {
            UIManager.ShowMessage("Network error!\nPlease login again.",
                    cb =>
                    {
                        ManualSingletonMono<SGUNet>.Instance.ManualDisconnect();
                        SGSceneManager.LoadLevel("scene_login");

                        return true;
                    }
                );
        }
        else if (error.Error == PlayFabErrorCode.NotAuthenticated)
        {
            UIManager.ShowMessage("Network error!\nPlease login again.",
                    cb =>
                    {
                        SGSceneManager.LoadLevel("scene_login");

                        return true;
                    }
                );
        }
        else if (error.Error == PlayFabErrorCode.NameNotAvailable)
        {
            UIManager.ShowMessage("Name Not Avaiable");
        }
    }
}
