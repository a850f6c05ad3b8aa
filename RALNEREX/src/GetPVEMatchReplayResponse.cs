/*
 * Reads an optional length-prefixed list of PVE match replays, which stays null when no bytes
 * remain. Execute is empty, so the result lives only in listPlayerMatchReplay.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetPVEMatchReplayResponse : SGUBaseReceiveResponse
{
    public List<PFPlayerMatchReplayPVEInfo> listPlayerMatchReplay;
    
    public GetPVEMatchReplayResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        if (reader.AvailableBytes > 0)
            listPlayerMatchReplay = SerializeData.FromBinary<List<PFPlayerMatchReplayPVEInfo>>( reader.GetBytesWithLength());
    }


    public override void Execute()
    {
        
    }
}
