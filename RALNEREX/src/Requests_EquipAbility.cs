/*
 * Sends the list of equipped abilities. The reply names a character plus parallel arrays of
 * ability ids and levels, which Execute reports to analytics.
 */
using LiteNetLib.Utils;
using System.Collections.Generic;


public class EquipAbilityRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public List<PFAbilityEquipped> listAbilityIds;

    public EquipAbilityRequest(List<PFAbilityEquipped> _listAbilityIds)
    {
        listAbilityIds = _listAbilityIds;
        this.RequestType = RALNEREX.UnityNetwork.RequestType.EQUIP_ABILITY;
    }
}


public class EquipAbilityResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public int charId;
    public int[] arrAbilitiesId;
    public int[] arrAbilitiesLevel;
    public EquipAbilityResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
        charId = reader.GetInt();
        arrAbilitiesId = reader.GetIntArray();
        arrAbilitiesLevel = reader.GetIntArray();
    }

    public override void Execute()
    {
        // A zero charId skips reporting, and so does each zero id. Ids and levels are matched by
        // index, so for ids {4, 0, 7} and levels {2, 0, 5}, events go out for 4 at level 2 and for
        // 7 at level 5.
        if (charId != 0 && arrAbilitiesId != null)
        {
            for (int i = 0; i < arrAbilitiesId.Length; i++)
            {
                if (arrAbilitiesId[i] != 0)
                {
                    ADAnalytic.AbilityEquipped(arrAbilitiesId[i], charId, arrAbilitiesLevel[i]);
                }
            }
        }

    }
}
