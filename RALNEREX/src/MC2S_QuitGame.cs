/*
 * Payload-free message telling the server that the game was quit.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_QuitGame : SGUBaseMessageToServer
{
    public MC2S_QuitGame() : base(MessageToServer.QUIT_GAME) {}
}
