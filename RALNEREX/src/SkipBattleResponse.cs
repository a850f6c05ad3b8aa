/*
 * Reads the player's gold total after a skip. Execute replaces the local gold with it.
 */
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class SkipBattleResponse : SGUBaseReceiveResponse
{
    public int userGold;

    public SkipBattleResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        userGold = reader.GetInt();
    }


    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Gold = userGold;
    }
}
