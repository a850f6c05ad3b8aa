/*
 * Reads one int from the reply and sets it as the player's TowerKey value, replacing the old value
 * instead of adding to it.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetVideoRewardPVEResponse : SGUBaseReceiveResponse
{
    public int towerKey;

    public GetVideoRewardPVEResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader)
    {
        this.towerKey = reader.GetInt();
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.TowerKey = this.towerKey;
    }
}
