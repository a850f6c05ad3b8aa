/*
 * Reads an optional length-prefixed leaderboard list, which stays null when no bytes remain.
 * Execute is empty, so the list changes no player state.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetCustomLeaderboardResponse : SGUBaseReceiveResponse
{
    public List<PFLeaderboardInfo> leaderboard;

    public GetCustomLeaderboardResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        if (reader.AvailableBytes > 0)
            leaderboard = SerializeData.FromBinary<List<PFLeaderboardInfo>>(reader.GetBytesWithLength());
    }

    public override void Execute()
    {
    }
}
