/*
 * Shows an existing PlayFab account found for a sign-in, with its name, level and rank. Choosing
 * it stores that account's custom ID in PlayerPrefs "CustomUID", or force-links a stored or new
 * GUID as the current player's custom ID. It then reloads scene_login with "UseLoginUID" set.
 * Closing raises OnCancelChoose, and for a Google Play account it also signs out of Play Games and
 * sets "IgnoreGPGS_2".
 */
using System;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Passed as the dialog Parameter; payload supplies the account's custom ID when one is linked.
/// </summary>
public class ChooseAccountInfo
{
    public string playFabId;
    public string displayName;
    public int level;
    public int rank;
    public GameAuthType authType;
    public GetPlayerCombinedInfoResultPayload payload;
}

public class PopupChooseAccount : UIDialog
{
    public static Action OnShowPopup;
    public static Action OnHidePopup;
    public static Action OnCancelChoose;

    private ChooseAccountInfo existedAccount;
    public Text lbNickname;
    public Text lbRank;
    public Text lbLevel;
    public Image iconRank;

    public override void Shown()
    {
        base.Shown();
        if (OnShowPopup != null)
            OnShowPopup();
        existedAccount = (ChooseAccountInfo) Parameter;

        if (existedAccount == null)
        {
            Debug.LogError("Accounts Invalid");
            return;
        }

        lbNickname.text = existedAccount.displayName;
        lbLevel.text = ScriptLocalization.UI_LV + ". " + existedAccount.level;
        lbRank.text = ADUtils.GetRankNameLocalize(existedAccount.rank);
        iconRank.sprite = SGResourceManager.LoadIconRank(existedAccount.rank);
    }

    public override void Hidden()
    {
        base.Hidden();
        if (OnHidePopup == null)
            return;
        OnHidePopup();
    }

    /// <summary>
    /// A missing account just closes the dialog. The Google Play and Facebook branches share the
    /// same three steps, and any other auth type does nothing.
    /// </summary>
    public void OnClickedChooseAccount()
    {
        SfxController.Sound.MenuBtnTap();
        if (existedAccount == null)
        {
            CloseDialog();
            return;
        }

        if (existedAccount.authType == GameAuthType.GOOGLE_PLAY)
        {
            // Loading is hidden only in the link callbacks; the early custom-ID path leaves the
            // scene reload to replace it.
            UIManager.ShowLoading();

            // 1. get customID
            if (existedAccount.payload.AccountInfo.CustomIdInfo != null)
            {
                var customId = existedAccount.payload.AccountInfo.CustomIdInfo.CustomId;

                if (!string.IsNullOrEmpty(customId))
                {
                    PlayerPrefs.SetString("CustomUID", customId);
                    DoReloadToLogin();
                    return;
                }
            }

            // 2. generate random uid string
            string randUID = PlayerPrefs.GetString("CustomUID");
            // Reuses a GUID already saved in PlayerPrefs, or makes a new one; it is only saved
            // after the link succeeds.
            if (string.IsNullOrEmpty(randUID))
            {
                randUID = Guid.NewGuid().ToString();
            }

            // 3. Link customID
            var linkCIDRequest = new LinkCustomIDRequest()
            {
                CustomId = randUID,
                ForceLink = true
            };

            // ForceLink moves the custom ID to this player even if another player already has it.
            // On failure the dialog stays open and only an error is logged.
            PlayFabClientAPI.LinkCustomID(linkCIDRequest, (r) =>
            {
                UIManager.HideLoading();
                Debug.Log("LinkCustomID success!");
                PlayerPrefs.SetString("CustomUID", randUID);
                DoReloadToLogin();
            }, (e) =>
            {
                UIManager.HideLoading();
                Debug.LogError("LinkCustomID Failed: " + e.GenerateErrorReport());
            });
        }

        if (existedAccount.authType == GameAuthType.FACEBOOK)
        {
            UIManager.ShowLoading();

            // Signs out of Play Games and sets IgnoreGPGS_2 to 1; DoReloadToLogin leaves that flag
            // alone for Facebook accounts.
            if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                PlayerPrefs.SetInt("IgnoreGPGS_2", 1);
            }

            // 1. get customID
            if (existedAccount.payload.AccountInfo.CustomIdInfo != null)
            {
                var customId = existedAccount.payload.AccountInfo.CustomIdInfo.CustomId;

                if (!string.IsNullOrEmpty(customId))
                {
                    PlayerPrefs.SetString("CustomUID", customId);
                    DoReloadToLogin();
                    return;
                }
            }

            // 2. generate random uid string
            string uid = PlayerPrefs.GetString("CustomUID");
            if (string.IsNullOrEmpty(uid))
            {
                uid = Guid.NewGuid().ToString();
            }

            // 3. Link customID
            var linkCIDRequest = new LinkCustomIDRequest()
            {
                CustomId = uid,
                ForceLink = true
            };

            PlayFabClientAPI.LinkCustomID(linkCIDRequest, (r) =>
            {
                UIManager.HideLoading();
                Debug.Log("LinkCustomID success!");
                PlayerPrefs.SetString("CustomUID", uid);
                DoReloadToLogin();
            }, (e) =>
            {
                UIManager.HideLoading();
                Debug.LogError("LinkCustomID Failed: " + e.GenerateErrorReport());
            });
        }
    }

    public void OnClickedClose()
    {
        SfxController.Sound.BtnCancel();

        if (existedAccount != null)
        {
            if (existedAccount.authType == GameAuthType.GOOGLE_PLAY)
            {
                PlayerPrefs.SetInt("IgnoreGPGS_2", 1);
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            }
        }

        if (OnCancelChoose != null)
            OnCancelChoose();
        CloseDialog();
    }

    void DoReloadToLogin()
    {
        // Clears IgnoreGPGS_2 for every choice except a Facebook account.
        if (existedAccount == null || existedAccount.authType != GameAuthType.FACEBOOK)
            PlayerPrefs.SetInt("IgnoreGPGS_2", 0);
        PlayerPrefs.SetInt("UseLoginUID", 1);
        CloseDialog();
        UIManager.HideDialog(UIDialogName.PopupSetting);
        TutorialController.instance.StopTutorial();
        // Restores normal time flow, stops the tutorial and disconnects before scene_login is
        // loaded.
        Time.timeScale = 1;
        ManualSingletonMono<SGUNet>.Instance.ManualDisconnect();
        SGSceneManager.LoadLevel("scene_login");
    }
}
