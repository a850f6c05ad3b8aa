/*
 * Sends a chest id and key to start a chest countdown, and reads back two time strings: the open
 * time and the server time.
 */
using LiteNetLib.Utils;
using System;
using System.Text;

public class CountdownChestRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public string chestId;
    public int chestKey;
    public CountdownChestRequest(string _chestId, int _chestKey)
    {
        this.RequestType = RALNEREX.UnityNetwork.RequestType.COUNT_DOWN_CHEST;
        chestId = _chestId;
        chestKey = _chestKey;
    }
}


public class CountdownChestResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public string timeOpen;
    public string timeServer;

    public CountdownChestResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        timeOpen = reader.GetString();
        timeServer = reader.GetString();
    }

    public override void Execute()
    {
        // Only the server time is applied. DateTime.Parse reads it using the current culture's
        // format rules, and timeOpen stays on the response.
        GlobalTimer.timeServer = DateTime.Parse(timeServer);
    }
}
