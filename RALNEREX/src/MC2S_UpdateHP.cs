/*
 * Message that reports both the player's HP and the challenger's HP to the server.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_UpdateHP : SGUBaseMessageToServer
{
    public int playerHP;
    public int challengerHP;
    public MC2S_UpdateHP(int _playerHP, int _challengerHP) : base(MessageToServer.UPDATE_HP) {
        playerHP = _playerHP;
        challengerHP = _challengerHP;
    }
}
