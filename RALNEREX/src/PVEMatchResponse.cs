/*
 * Reads the tower level, then the tower key. Execute stores only the tower level, so towerKey
 * stays on the response.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class PVEMatchResponse : SGUBaseReceiveResponse
{
    public int towerLevel;
    public int towerKey;

    public PVEMatchResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        towerLevel = reader.GetInt();
        towerKey = reader.GetInt();
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.TowerLevel = towerLevel;
    }
}
