/*
 * Wraps a PlayFab GetPlayerCombinedInfoResult with a UIDialogName value in one parameter object.
 */
using PlayFab.ClientModels;

public class PopupUserProfileParam
{
    public GetPlayerCombinedInfoResult payload;
    public UIDialogName prevDialog;
}
