/*
 * Holds the opponent profile returned for a fight: display name, clan, level, rank, ranking
 * points, badge and map. These are followed by optional length-prefixed lists of innate abilities
 * and equipped items. Execute only marks the coming battle as NORMAL; the other fields stay on the
 * object.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class FightBattleResponse : SGUBaseReceiveResponse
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


    public FightBattleResponse(int errorCode) : base(errorCode)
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
        
        // Each optional list is read only while bytes remain, so a missing list stays null.
        if (reader.AvailableBytes > 0)
            listInnateAbility = SerializeData.FromBinary<List<int>>(reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
            listItemIds = SerializeData.FromBinary<List<GeneralItemEquipped>>(reader.GetBytesWithLength());
    }


    public override void Execute()
    {
        GameModeManager.battleType = BattleType.NORMAL;
    }
}
