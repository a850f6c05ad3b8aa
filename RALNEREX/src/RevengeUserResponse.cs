/*
 * Reads the revenge target's profile in the same layout as the fight and match replies: name,
 * clan, level, rank, ranking points, badge and map. Optional ability and equipped-item lists
 * follow. Unlike the fight and rematch replies, Execute leaves the battle type unchanged.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RevengeUserResponse : SGUBaseReceiveResponse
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


    public RevengeUserResponse(int errorCode) : base(errorCode)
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
        
        // Each list is read only if bytes remain; otherwise it stays null.
        if (reader.AvailableBytes > 0)
            listInnateAbility = SerializeData.FromBinary<List<int>>(reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
            listItemIds = SerializeData.FromBinary<List<GeneralItemEquipped>>(reader.GetBytesWithLength());
    }


    public override void Execute()
    {

    }
}
