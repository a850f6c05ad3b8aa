/*
 * Message that sends a heal amount to the server, along with an isPlayer flag.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_LogHeal : SGUBaseMessageToServer
{
    public int heal;
    public bool isPlayer;

    public MC2S_LogHeal(int _heal, bool _isPlayer) : base(MessageToServer.LOG_HEAL)
    {
        this.heal = _heal;
        this.isPlayer = _isPlayer;
    }
}
