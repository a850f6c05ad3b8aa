/*
 * Stores a special offer pushed by the server and keeps the newest at the front of the player's
 * offer list. It then sets the offer countdown from offerData.t and raises AddedNewSpecialOffer.
 */
using System;
using RALNEREX.UnityNetwork;

public class MS_NewSpecialOffer : SGUBaseMessageFromServer
{
    public PFUserSpecialOffer offerData;

    public static Action<PFUserSpecialOffer> AddedNewSpecialOffer;

    public MS_NewSpecialOffer() { }

    public override void Process()
    {
        if (offerData != null)
        {
            if (SGPlayersManager.PlayerMe.specialOffers == null) SGPlayersManager.PlayerMe.specialOffers = new System.Collections.Generic.List<PFUserSpecialOffer>();
            //Check trùng nếu có thì replace
            bool isExist = false;
            for(int i = 0; i < SGPlayersManager.PlayerMe.specialOffers.Count; i++)
            {
                // A matching id has its t updated and is swapped with index 0. For example,
                // [A,B,C] with B's id becomes [B,A,C], so the former first entry moves to B's old
                // slot.
                if (SGPlayersManager.PlayerMe.specialOffers[i].id.Equals(offerData.id))
                {
                    isExist = true;
                    SGPlayersManager.PlayerMe.specialOffers[i].t = offerData.t;
                    if (i != 0) Utils.Swap(SGPlayersManager.PlayerMe.specialOffers, 0, i);
                }
            }

            // A new offer is inserted at the front, leaving the older ones in order.
            if (!isExist) SGPlayersManager.PlayerMe.specialOffers.Insert(0, offerData);
            GlobalTimer.SetTimeSpecialOfferCountdown(offerData.t);
            if (AddedNewSpecialOffer != null) AddedNewSpecialOffer(offerData);
        }
    }
}
