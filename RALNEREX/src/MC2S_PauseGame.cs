/*
 * Message telling the server to pause or resume, according to isPause.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_PauseGame : SGUBaseMessageToServer
{
    public bool isPause;
    public MC2S_PauseGame(bool _isPause) : base(MessageToServer.PAUSE_GAME) {
        isPause = _isPause;
    }
}
