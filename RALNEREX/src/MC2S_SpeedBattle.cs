/*
 * Message that sends the chosen battle speed value to the server.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_SpeedBattle : SGUBaseMessageToServer
{
    public int speed;
    public MC2S_SpeedBattle(int _speed) : base(MessageToServer.SPEED_BATTLE) {
        speed = _speed;
    }
}
