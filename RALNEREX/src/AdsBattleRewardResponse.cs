/*
 * Reads the server's reply to the ad battle reward request and copies the player's new exp and
 * gold totals onto the local player.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AdsBattleRewardResponse : SGUBaseReceiveResponse
{
    public int expReward;
    public int goldReward;
    public int userExp;
    public int userGold;

    public AdsBattleRewardResponse(int errorCode) : base(errorCode) { }

    /// <summary>
    /// Reads four ints in this fixed order; the reward amounts are stored, but Execute applies only
    /// the totals.
    /// </summary>
    public override void Read(NetDataReader reader)
    {
        this.expReward = reader.GetInt();
        this.goldReward = reader.GetInt();
        this.userExp = reader.GetInt();
        this.userGold = reader.GetInt();
    }

    public override void Execute()
    {		
        SGPlayersManager.PlayerMe.Property.Exp = this.userExp;
        SGPlayersManager.PlayerMe.Property.Gold = this.userGold;
    }
}
