/*
 * Acknowledges a PVE ready request; it reads no payload and changes no local state.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ReadyBattlePVEResponse : SGUBaseReceiveResponse
{
    public ReadyBattlePVEResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
    }


    public override void Execute()
    {
    }
}
