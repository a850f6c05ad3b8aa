/*
 * Message carrying a free-form test string to the server.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_Test : SGUBaseMessageToServer
{
    public string testMsg;
    public MC2S_Test(string _testMsg) : base(MessageToServer.TEST_MESSAGE)
    {
        testMsg = _testMsg;
    }
}
