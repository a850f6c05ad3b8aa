/*
 * Reads the rematch opponent's profile in the same layout as the fight reply: name, clan, level,
 * rank, ranking points, badge and map. Optional lists of innate abilities and equipped items
 * follow. Execute marks the battle type as REMATCH instead of NORMAL.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RematchBattleResponse : SGUBaseReceiveResponse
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


    public RematchBattleResponse(int errorCode) : base(errorCode)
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
        
        // A list stays null when no bytes remain for it.
        if (reader.AvailableBytes > 0)
            listInnateAbility = SerializeData.FromBinary<List<int>>(reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
            listItemIds = SerializeData.FromBinary<List<GeneralItemEquipped>>(reader.GetBytesWithLength());
    }


    public override void Execute()
    {
        GameModeManager.battleType = BattleType.REMATCH;
    }
}
