/*
 * Turns an error code sent by the server into feedback for the player. HandleError compares the
 * code against a fixed chain of ErrorCode values, and the first match decides the outcome. Most
 * matches show a localized text from ScriptLocalization through UIManager.ShowMessage. One code
 * only writes to the Unity log, and the clan mail limit builds a time string from the player's
 * clan data and the server clock. Any code not listed falls through to a generic message that
 * shows its numeric value. The method is static and keeps no state, so callers need no instance
 * and no call order.
 */
using System;
using I2.Loc;
using UnityEngine;
using RALNEREX.UnityNetwork;
/// <summary>
/// Derives from MonoBehaviour, but the only member is static, so it can be called without attaching
/// the component to a GameObject.
/// </summary>
public class ServerErrorHandler : MonoBehaviour
{
    /// <summary>
    /// Each branch is an else-if, so exactly one branch runs per call. A new ErrorCode must get its
    /// own branch here, or it ends up in the generic fallback at the bottom.
    /// </summary>
    public static void HandleError(ErrorCode errorCode)
    {
        // Most branches pass ScriptLocalization.UI_WARNING as the second argument to ShowMessage.
        // The branches that call the one-argument overload (the Tower of Light text and the three
        // battle pass codes) do not pass it.
        if(errorCode == ErrorCode.AUTHEN_FAILED){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_100, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.SOMEONE_LOGGED){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_101, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_COIN){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_200, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_GEM){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_201, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_LEVEL){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_210, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_EXP_CHARACTER){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_211, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_RANK_POINT){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_212, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.NOT_ENOUGH_TOWER_KEY ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_213, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.PVE_MAX_LEVEL ){
            // Unlike its neighbours, this branch shows a fixed literal instead of a
            // ScriptLocalization entry, so this text does not change with the selected language.
            UIManager.ShowMessage("You have complete Tower of Light");
        }else if(errorCode == ErrorCode.NOT_ENOUGH_MATERIAL){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_202, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.MAX_INVENTORY){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_252, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CHEST_ON_COUNTDOWN){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_306, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.LIST_OPPONENT_NULL){
            // This code shows nothing to the player. It only writes an error entry to the Unity
            // console through Debug.LogError, so the UI stays unchanged when it arrives.
            Debug.LogError("Error code  10002( bug chua fix dc  tam tat)");
        }else if(errorCode == ErrorCode.NOT_ENOUGH_WINSTREAK ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10005, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.USER_HAD_SHIELD ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10006, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAIM_REWARD_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10007, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAIM_FULL_CHEST ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10008, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.USER_ACTIVATING_SHIELD ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10025, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.EQUIP_ITEM_WEIGHT_EXCEED_LIMIT ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10102, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10131, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.UPGRADE_LEVEL_EQUIPMENT_NOT_ENOUGH_EXP ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10141, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.UPGRADE_STAR_EQUIPMENT_NOT_ENOUGH_MATERIAL ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10153, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_10171, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.BUY_GEM_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20000, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.BUY_GOLD_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20001, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.BUY_BOOSTER_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20002, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.DAILY_DEAL_BOUGHT_ALREADY ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20012, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.SHIELD_IN_COOLDOWN ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20022, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.SPECIAL_OFFER_TIME_EXPIRED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20032, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.BATTLEPASS_QUEST_CLAMED ){
            // The three battle pass branches call the one-argument ShowMessage with only the
            // localized text, so no UI_WARNING string goes with these messages.
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20102);
        }else if(errorCode == ErrorCode.BATTLEPASS_QUEST_NOT_COMPLETED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20103);
        }else if(errorCode == ErrorCode.BATTLEPASS_REWARD_CLAMED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_20105);
        }else if(errorCode == ErrorCode.CLAN_NOT_FOUND ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30004, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_MEMBER_NOT_FOUND ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30010, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_MEMBER_NOT_PERMISSION ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30014, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_NAME_INVALID ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30021, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_DESCRIPTION_INVALID ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30022, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_RANK_POINT_REQUIRED_INVALID ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30023, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_NAME_EXISTED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30024, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_JOIN_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30041, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_JOINED_ALREADY ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30042, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_MAX_MEMBER ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30043, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_SENT_APPLICATION ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30045, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_SEND_APPLICATION_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30046, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_SEND_INVITATION_FAILED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30050, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_INVITE_TARGET_INVALID ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30051, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_INVITATION_NOT_FOUND ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30052, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_LEADER_LEAVE_INVALID ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30062, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_APPLICATION_NOT_FOUND ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30090, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_APPLICANT_HAD_JOINED_ALREADY ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30093, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_BLOCK_MEMBER_ALREADY ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30112, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_DONATION_DAILY_LIMITED ){
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30202, ScriptLocalization.UI_WARNING);
        }else if(errorCode == ErrorCode.CLAN_SEND_MAIL_LIMITED ){
            // Starts empty so that, when there is no clan data or no refresh date, the message is
            // still shown and its placeholder is filled with an empty string.
            string time = string.Empty;
            // Both checks are needed. Reading dtRefreshCountMail on a null myClanInfo would throw,
            // and an empty date string would give no refresh time to format.
            if(ADDataManager.myClanInfo != null && !string.IsNullOrEmpty(ADDataManager.myClanInfo.dtRefreshCountMail)){
                // Seeds the variable with the current server time. TryParse still writes its out
                // parameter on every call, so on a failed parse this seed is replaced by
                // default(DateTime), which is DateTime.MinValue.
                DateTime dtRefreshTime = GlobalTimer.timeServer;
                // The bool result of TryParse is not checked. A successful parse stores the
                // refresh moment, and a failed one leaves DateTime.MinValue, which then flows into
                // the time formatting below.
                DateTime.TryParse(ADDataManager.myClanInfo.dtRefreshCountMail, out dtRefreshTime);
                // Formats the gap between the server's current time and the refresh time. Passing
                // GlobalTimer.timeServer here keeps the message on the server clock, so the
                // device's local clock does not affect it. The meaning of the third argument,
                // false, is set inside Utils and is not changed here.
                time = Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer , dtRefreshTime, false);
            }
            // ERROR_CODE_30120 is used as the format string, and any {0} in the localized text
            // receives time. This call uses the one-argument ShowMessage, so no warning text is
            // passed.
            UIManager.ShowMessage(string.Format(ScriptLocalization.ERROR_CODE_30120, time));
        }else{
            // Fallback for every code not matched above. The cast prints the enum's underlying
            // integer instead of its name, so an unmatched code whose value is 42 shows "Network
            // Error! ErrorCode = 42".
            UIManager.ShowMessage("Network Error! ErrorCode = " + (int)errorCode);
        }
    }
}
