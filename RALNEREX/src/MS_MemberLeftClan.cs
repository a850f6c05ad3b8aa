/*
 * Handles a member leaving the clan. When the local player is the one leaving, it clears all clan
 * data, closes the clan, clan info and leaderboard dialogs, shows a message and returns before
 * OnMemberLeft is raised. For other members found in the cache, it removes the entry and purges
 * their chat entries that carry dInfo.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_MemberLeftClan : SGUBaseMessageFromServer
{
    public string memberPFId;
    public bool isBeKicked;

    public static Action<string> OnMemberLeft;

    public MS_MemberLeftClan() { }

    public override void Process()
    {
        Debug.LogWarning("member " + memberPFId + " had left clan, isBeKicked = " + isBeKicked);

        if (memberPFId.Equals(SGPlayersManager.PlayerMe.PlayFabId))
        {
            ADDataManager.ClearClanMeData();
            UIManager.HideDialog(UIDialogName.PopupClanMainUI);
            UIManager.HideDialog(UIDialogName.PopupClanInfo);
            UIManager.HideDialog(UIDialogName.PopupLeaderBoard);
            UIManager.ShowMessage("You had been kicked from clan");
            return;
        }
        else if (ADDataManager.myMembersInfo != null
             && ADDataManager.myMembersInfo.ContainsKey(memberPFId))
        {
            ADDataManager.myMembersInfo.Remove(memberPFId);
            if (ADDataManager.myClanLogChat != null)
            {
                // Walks backward so that a removal does not shift entries that are still to be
                // visited. For example, with entries 0 to 4, removing entry 3 leaves 0 to 2
                // unchanged.
                for (int i = ADDataManager.myClanLogChat.Count - 1; i >= 0; i--)
                {
                    ClanChatInfo chatInfo = ADDataManager.myClanLogChat[i];
                    if(chatInfo.s.Equals(memberPFId) && chatInfo.dInfo != null)
                    {
                        ADDataManager.myClanLogChat.Remove(chatInfo);
                    }
                }
            }
        }
        if (OnMemberLeft != null) OnMemberLeft(memberPFId);
    }
}
