/*
 * Decides whether to show the native rate-app prompt and stores the player's answer in
 * PlayerPrefs. Shown reads a PopupRateGameParams from Parameter and marks the prompt as shown.
 * CanOpenPopupRate then combines the stored flags, the caller's CanShowRateBox and the days since
 * the last reminder; when it allows it, OpenPopupRate creates the prompt with three callbacks.
 * Rate and Decline each set a permanent flag, Remind counts a deferral and stores the current
 * time, and each of them hides the dialog.
 */
using AppGuruz;
using I2.Loc;
using System;
using UnityEngine;
using static PopupRateGame;

public class PopupRateGame : UIDialog {

    [SerializeField] private int AppleAppId; //: The App ID for the game to open the rate app prompt.
    [SerializeField] public int MinCancelTime = 5; //: Number of times the player can decline the rate prompt.

    [SerializeField] public int OpenedGoldenChestCount = 1;

    [SerializeField] public int MaxNotRateDays = 7; // The Number of days it takes before the player can be prompted to rate the app.

    PopupRateGameParams popupRateGameParams;

    public override void Shown() {
        base.Shown();
        // Callers must pass a PopupRateGameParams as the dialog parameter; any other type makes
        // the cast throw.
        popupRateGameParams = (PopupRateGameParams) Parameter;       
        // Set before the check, so CanOpenPopupRate reads shown as true and the days condition
        // decides.
        PlayerPrefs.SetInt(PlayerPrefKeys.RateGame_Shown, 1);       
        if (CanOpenPopupRate()) {
            OpenPopupRate();
        }
    }


    private bool CanOpenPopupRate() {
        // With nothing stored, GetFloat returns 0, which maps to DateTime.MinValue; the result is
        // then hundreds of thousands of days, well past MaxNotRateDays.
        float notRateDays = DaysFromLastTimeShown(PlayerPrefs.GetFloat(PlayerPrefKeys.RateGame_NotRateDays));
        bool shown = PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_Shown, 0) == 1;
        // True while the Rated flag is 0, meaning the player has not rated.
        bool rated = PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_Rated, 0) == 0;
        // With MinCancelTime 5, reminder counts 0 through 5 pass; after the sixth reminder the
        // count is 6 and the prompt is blocked.
        bool withinCancelLimit = PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_CancelTime, 0) <= MinCancelTime;
        bool overDays = notRateDays >= this.MaxNotRateDays;
        bool declined = PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_Declined, 0) == 1;
        Debug.LogFormat("player declined = {4}, player rated = {0}, player cancel {1} times, check chest and card {2}, not shown since {3}", PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_Rated, 0) == 1,
           PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_CancelTime, 0), popupRateGameParams.CanShowRateBox, notRateDays, declined);
        // Requires no decline, no rating, reminders within the limit and the caller's permission,
        // plus either never shown or at least MaxNotRateDays since the last reminder.
        bool canShow = (!declined && rated && withinCancelLimit && popupRateGameParams.CanShowRateBox && (!shown ||  (shown && overDays)  ));
        return canShow;
    }


    void OnApplicationQuit() {
    }

    public void OpenPopupRate() {
        Debug.LogFormat("<color=magenta> OpenPopupRate </color>");
        NativePopupRateUs.Create(AppleAppId.ToString(),
     GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_RATE_US),
            GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_RATE_US_DESC),
            GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_RATE_RATE_NOW),
            GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_RATE_LATER),
            GoogleTranslation.UppercaseFirst(ScriptLocalization.UI_RATE_NO),  OnUserRate, OnUserRemind, OnUserDecline);
    }

    void OnUserRate() {
        ADAnalytic.RateGameInteraction("Rate");
        PlayerPrefs.SetInt(PlayerPrefKeys.RateGame_Rated, 1);      
        UIManager.HideDialog(UIDialogName.PopupRateGame);
    }

    void OnUserDecline() {
        ADAnalytic.RateGameInteraction("Decline");
        PlayerPrefs.SetInt(PlayerPrefKeys.RateGame_Declined, 1);
        UIManager.HideDialog(UIDialogName.PopupRateGame);
    }

    void OnUserRemind() {
        ADAnalytic.RateGameInteraction("Remind");
        int cancelTimes = PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_CancelTime, 0);
        PlayerPrefs.SetInt(PlayerPrefKeys.RateGame_CancelTime, cancelTimes + 1);
        // Keeps Rated cleared, so after a reminder the days and count limits decide when the
        // prompt returns.
        PlayerPrefs.SetInt(PlayerPrefKeys.RateGame_Rated, 0);
        // The time is stored as float days since DateTime.MinValue; at that size a float resolves
        // about a sixteenth of a day, roughly 1.5 hours.
        double notRateDays = (DateTime.UtcNow - DateTime.MinValue).TotalDays;
        PlayerPrefs.SetFloat(PlayerPrefKeys.RateGame_NotRateDays, (float) notRateDays);
        UIManager.HideDialog(UIDialogName.PopupRateGame);
    }


    private float DaysFromLastTimeShown(float daysInPlayerPref) {
        // Reverses the encoding written by OnUserRemind.
        DateTime lastTimeShown = DateTime.MinValue + TimeSpan.FromDays(daysInPlayerPref);
        return (float) (DateTime.UtcNow - lastTimeShown).TotalDays;
    }


    /// <summary>
    /// The caller's own condition, combined with AND into the decision in CanOpenPopupRate.
    /// </summary>
    public class PopupRateGameParams {
        public bool CanShowRateBox;
        public PopupRateGameParams(bool canShowRateBox) {
            this.CanShowRateBox = canShowRateBox;
        }
    }


}



/// <summary>
/// The same strings are used for both saving and loading the rate state; changing one means state
/// saved under the old key is no longer read.
/// </summary>
public class PlayerPrefKeys {

    public const string RateGame_Shown = "RateGame_Shown";
    public const string RateGame_Rated = "RateGame_Rated";
    public const string RateGame_CancelTime = "RateGame_CancelTime";
    public const string RateGame_NotRateDays = "RateGame_NotRateDays";
    public const string RateGame_Declined = "RateGame_Declined";
}
