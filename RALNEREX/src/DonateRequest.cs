/*
 * Carries a clan donation to the server: the ClanDonateAction is stored as its int value, next to
 * the dId string and an ability id.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class DonateRequest : SGUBaseRequest
{
    public int action;
    public string dId;
    public int abilityId;


    public DonateRequest(ClanDonateAction _action, string _did, int _abilityId)
    {
        action = (int)_action;
        dId = _did;
        abilityId = _abilityId;
        this.RequestType = RequestType.CLAN_DONATION;
    }
}
