/*
 * Reply to an auth retry; it carries no payload and changes no local state.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AuthRetryResponse : SGUBaseReceiveResponse {
    public AuthRetryResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader) { }

    public override void Execute() { }
}
