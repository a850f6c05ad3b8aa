/*
 * Reads the new battle star and gem totals, in that order. Execute overwrites the player's values
 * with them rather than adding.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class PurchaseLevelBattlePassResponse : SGUBaseReceiveResponse
{
    public int BattleStarNew;
    public int userGem;

    public PurchaseLevelBattlePassResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        BattleStarNew = reader.GetInt();
        userGem = reader.GetInt();
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.BattleStar = BattleStarNew;
        SGPlayersManager.PlayerMe.Property.Gem = userGem;
    }
}
