/*
 * Reads a matched opponent's profile: name, clan, level, rank, ranking points, badge and map.
 * Optional lists of innate abilities and equipped items follow. Execute is empty, so unlike the
 * fight reply it does not set the battle type.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MatchMakingResponse : SGUBaseReceiveResponse
{
    public string displayName;
    public string clanName;
    public int level;
    public int rank;
    public int rankingPoint;
    public int badgeId;
    public int mapId;
    public List<int> listInnateAbility;
    public List<GeneralItemEquipped> listItemIds;


    public MatchMakingResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        displayName = reader.GetString();
        clanName = reader.GetString();
        level = reader.GetInt();
        rank = reader.GetInt();
        rankingPoint = reader.GetInt();
        badgeId = reader.GetInt();
        mapId = reader.GetInt();
        
        // The two lists come in this order, and each is present only if bytes remain.
        if (reader.AvailableBytes > 0)
            listInnateAbility = SerializeData.FromBinary<List<int>>(reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
            listItemIds = SerializeData.FromBinary<List<GeneralItemEquipped>>(reader.GetBytesWithLength());
    }


    public override void Execute()
    {

    }
}
