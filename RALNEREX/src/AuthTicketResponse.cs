/*
 * Reply to connection authentication; it has no payload, and executing it clears the requests held
 * by the SGUNet singleton.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AuthTicketResponse : SGUBaseReceiveResponse 
{	
    public AuthTicketResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader) {}
		
    public override void Execute() {
        ManualSingletonMono<SGUNet>.Instance.ClearRequests();
    }
}
