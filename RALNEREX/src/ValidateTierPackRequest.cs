/*
 * Sends a tier number as a VALIDATE_TIER_PACK request. Its response reads no payload and Execute
 * changes no local state, so the response holds only the error code given to the base constructor.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ValidateTierPackRequest : SGUBaseRequest
{
	public int tier;

	public ValidateTierPackRequest(int _tier)
	{
		tier = _tier;
		RequestType = RequestType.VALIDATE_TIER_PACK;
	}
}

public class ValidateTierPackResponse : SGUBaseReceiveResponse
{
	public ValidateTierPackResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {

    }

	public override void Execute()
	{

	}
}
