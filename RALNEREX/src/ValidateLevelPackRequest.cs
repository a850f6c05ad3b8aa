/*
 * Sends a level pack id as a VALIDATE_LEVEL_PACK request. Its response reads no payload and
 * Execute changes no local state, so the response holds only the error code passed to the base
 * constructor.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ValidateLevelPackRequest : SGUBaseRequest
{
	public int id;

	public ValidateLevelPackRequest(int _id)
	{
		id = _id;
		RequestType = RequestType.VALIDATE_LEVEL_PACK;
	}
}

public class ValidateLevelPackResponse : SGUBaseReceiveResponse
{
	public ValidateLevelPackResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {

    }

	public override void Execute()
	{

	}
}
