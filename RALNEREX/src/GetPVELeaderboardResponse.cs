/*
 * Reads the PVE leaderboard list when bytes remain and leaves it null otherwise. Execute is empty,
 * so no player state changes.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetPVELeaderboardResponse : SGUBaseReceiveResponse
{
    public List<PFLeaderboardPVEInfo> pveLeaderboard;

    public GetPVELeaderboardResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        if (reader.AvailableBytes > 0)
            pveLeaderboard =
                SerializeData.FromBinary<List<PFLeaderboardPVEInfo>>(reader.GetBytesWithLength());
    }

    public override void Execute()
    {
    }
}
