/*
 * Plain data holder pairing an offer identifier with its remaining time.
 */
using UnityEngine;

public class PopupSpecialOfferParam
{
	public string offerId;
	public int timeLeft;
}
