using System;
using UnityEngine;

/// <summary>
/// The game's Facebook sign-in wrapper. This build has no Facebook SDK, so there is no sign-in
/// service: the player is never signed in and Login reports failure.
/// </summary>
public class SGFacebookAPI : ManualSingletonMono<SGFacebookAPI>
{
    /// <summary>The signed-in user's access token; empty while not signed in.</summary>
    public string accessToken = string.Empty;

    public bool IsLogged()
    {
        return !string.IsNullOrEmpty(accessToken);
    }

    public void Login(Action<bool> callback)
    {
        Debug.Log("SGFacebookAPI: Facebook sign-in is not available");
        accessToken = string.Empty;
        if (callback != null)
            callback(false);
    }

    public void Logout()
    {
        accessToken = string.Empty;
    }

    public void OpenFacebookPage()
    {
        Application.OpenURL(GameConst.linkFacebook);
    }
}
