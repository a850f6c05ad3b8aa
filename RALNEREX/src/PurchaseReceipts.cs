/*
 * JsonUtility data classes that parse a Google Play receipt in stages: the store envelope, then
 * its Payload string, then the json string inside that. ApplePurchase reads only the envelope's
 * Payload.
 */
using UnityEngine;

public class JsonData
{
	public string orderId;

	public string packageName;

	public string productId;

	public long purchaseTime;

	public int purchaseState;

	public string purchaseToken;
}

public class PayloadData
{
	public JsonData JsonData;

	public string signature;

	public string json;

	public static PayloadData FromJson(string json)
	{
		PayloadData payloadData = JsonUtility.FromJson<PayloadData>(json);
		// json is itself a JSON string, so it is parsed a second time, while signature and json
		// stay raw for validation.
		payloadData.JsonData = JsonUtility.FromJson<JsonData>(payloadData.json);
		return payloadData;
	}
}

public class GooglePurchase
{
	public PayloadData PayloadData;

	public string Store;
	public string TransactionID;
	public string Payload;

	public static GooglePurchase FromJson(string json)
	{
		GooglePurchase googlePurchase = JsonUtility.FromJson<GooglePurchase>(json);
		googlePurchase.PayloadData = global::PayloadData.FromJson(googlePurchase.Payload);
		return googlePurchase;
	}
}

public class ApplePurchase
{
	public string Store;
	public string TransactionID;
	public string Payload;

	public static string GetPayload(string json)
	{
		ApplePurchase applePurchase = JsonUtility.FromJson<ApplePurchase>(json);
		return applePurchase.Payload;
	}
}
