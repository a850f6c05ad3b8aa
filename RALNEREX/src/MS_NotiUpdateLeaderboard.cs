/*
 * Sets the leaderboard popup's static request flag. The resultBattle field is not used here.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_NotiUpdateLeaderboard : SGUBaseMessageFromServer
{
    public int resultBattle;

    public MS_NotiUpdateLeaderboard() { }

    public override void Process()
    {
        Debug.Log("Noti Update Leaderboard ne");
        PopupLeaderBoard.requestGetLeaderboard = true;
    }
}
