/*
 * Sends a REMOVE_SHIELD request with no payload. The response body is empty, and Execute only sets
 * the shield time left on GlobalTimer to zero.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RemoveShieldRequest : SGUBaseRequest
{
	public RemoveShieldRequest()
	{
		RequestType = RequestType.REMOVE_SHIELD;
	}
}

public class RemoveShieldResponse : SGUBaseReceiveResponse
{
	public RemoveShieldResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
    }

	public override void Execute()
	{
		GlobalTimer.timeShieldLeft = 0;
	}
}
