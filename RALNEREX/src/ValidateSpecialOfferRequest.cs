/*
 * Sends an offer id string as a VALIDATE_SPECIAL_OFFER request. The matching response reads no
 * payload and its Execute changes nothing, so the response holds only the error code passed to its
 * base constructor.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ValidateSpecialOfferRequest : SGUBaseRequest
{
	public string offerId;

	public ValidateSpecialOfferRequest(string _offerId)
	{
		offerId = _offerId;
		RequestType = RequestType.VALIDATE_SPECIAL_OFFER;
	}
}

public class ValidateSpecialOfferResponse : SGUBaseReceiveResponse
{
	public ValidateSpecialOfferResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {

    }

	public override void Execute()
	{

	}
}
