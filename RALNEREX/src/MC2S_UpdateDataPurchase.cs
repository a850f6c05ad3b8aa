/*
 * Message asking the server to update the purchase data for the given id.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_UpdateDataPurchase : SGUBaseMessageToServer
{
    public string id;

    public MC2S_UpdateDataPurchase(string _id) : base(MessageToServer.UPDATE_DATA_PURCHASE)
    {
        this.id = _id;
    }
}
