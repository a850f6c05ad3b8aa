/*
 * Dialog that lets the player set a display name. OnClickedChange checks the typed text locally,
 * then sends it to PlayFab. On success it updates the local player, the profile view and any
 * subscriber. While the tutorial pick flag is set, opening the dialog logs a tutorial start, and a
 * successful change logs its completion, opens the next tutorial popup and clears the flag.
 */
using PlayFab.ClientModels;
using UnityEngine.UI;
using I2.Loc;
using PlayFab;
using System;

public class ChangeNameController : UIDialog
{
    public InputField inputNickname;
    /// <summary>
    /// True while a rename request is in flight; it is set just before the PlayFab call and cleared
    /// in both the success and the error callback, so taps in between are ignored.
    /// </summary>
    private bool onChanging;

    public Action OnChangedNameSuccess;

    private void OnEnable()
    {        
        if (TutorialController.instance != null && TutorialController.instance.isTutoriaPick)
        {
            ADAnalytic.TutorialStart("nickname_input");
            ADAnalytic.TutorialStep("nickname_input", 1);
        }
    }

    public void OnClickedChange()
    {
        SfxController.Sound.MenuBtnTap();

        if (onChanging) return;

        if (string.IsNullOrEmpty(inputNickname.text))
        {
            UIManager.ShowMessage(ScriptLocalization.UI_INPUT_NICKNAME);
            return;
        }

        // Length counts UTF-16 characters and must be 3 to 16 inclusive: "abc" passes, while "ab"
        // or a 17-character name is rejected.
        int limitCharacter = inputNickname.text.Length;
        if (limitCharacter < 3 || limitCharacter > 16)
        {
            UIManager.ShowMessage(string.Format(ScriptLocalization.UI_NICKNAME_LENGTH, 3, 16));
            return;
        }

        // khong duoc phep dat nickname chua khoang trang
        if (inputNickname.text.Contains(" "))
        {
            UIManager.ShowMessage("Nickname Contains Blank Space");
            return;
        }

        if (SGConfigManager.configBadWord != null && SGConfigManager.configBadWord.Records != null)
        {
            for (int i = 0; i < SGConfigManager.configBadWord.Records.Count; i++)
            {
                string abadWord = SGConfigManager.configBadWord.Records[i].word;
                // Spaces are stripped from each listed word and both sides are lowercased, so the
                // check is a case-insensitive substring match.
                abadWord = abadWord.Replace(" ", string.Empty).ToLower();
                if (inputNickname.text.ToLower().Contains(abadWord))
                {
                    UIManager.ShowMessage(ScriptLocalization.UI_NICKNAME_BAD);
                    return;
                }
            }
        }

        onChanging = true;

        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest()
        {
            DisplayName = inputNickname.text
        }, (res) =>
        {
            // The name stored locally is the one PlayFab returns, not the raw input.
            SGPlayersManager.PlayerMe.Nickname = res.DisplayName;
            onChanging = false;

            if (OnChangedNameSuccess != null) OnChangedNameSuccess();

            UIManager.ShowMessage(ScriptLocalization.UI_NICKNAME_CHANGE_SUCCESS);

            if (UserProfileUI.instance != null)
            {
                UserProfileUI.instance.UpdateUserInfo();
            }

            CloseDialog();

            if (TutorialController.instance != null && TutorialController.instance.isTutoriaPick)
            {
                UIManager.ShowDialog(UIDialogName.PopupTutorialPickItem);
                ADAnalytic.TutorialStep("nickname_input", 2);
                ADAnalytic.TutorialComplete("nickname_input");
                TutorialController.instance.isTutoriaPick = false;
            }

        }, err =>
        {
            PlayFabErrorHandler.HandlePlayFabError(err);
            onChanging = false;
        });
    }

    public override void OnEscapePress()
    {        
        // Escape closes the dialog only outside the tutorial pick step.
        if (TutorialController.instance == null || !TutorialController.instance.isTutoriaPick)
        {
            CloseDialog();
        }
    }
}
