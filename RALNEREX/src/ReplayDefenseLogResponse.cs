/*
 * Reads a download URL and a file name for the replay, in that order. Execute is empty, so nothing
 * is fetched here.
 */
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ReplayDefenseLogResponse : SGUBaseReceiveResponse
{
    public string downloadUrl;
    public string fileName;


    public ReplayDefenseLogResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        downloadUrl = reader.GetString();
        fileName = reader.GetString();
    }


    public override void Execute()
    {

    }
}
