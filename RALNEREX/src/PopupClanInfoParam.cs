/*
 * Plain data holder for a clan group id and name plus a UIDialogName prevDialog.
 */
using I2.Loc;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PlayFab.ClientModels;

public class PopupClanInfoParam
{
    public string groupId;
    public string groupName;
    public UIDialogName prevDialog;
}
