/*
 * Empty reply to a ready request: nothing is read, and Execute does nothing.
 */
using RALNEREX.UnityNetwork;

public class ReadyBattleResponse : SGUBaseReceiveResponse
{
    public ReadyBattleResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(LiteNetLib.Utils.NetDataReader reader)
    {
    }

    public override void Execute()
    {
    }
}
