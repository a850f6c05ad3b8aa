/*
 * Message that sends a damage amount to the server, along with an isPlayer flag.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_LogDamage : SGUBaseMessageToServer
{
    public int damage;
    public bool isPlayer;

    public MC2S_LogDamage(int _damage, bool _isPlayer) : base(MessageToServer.LOG_DAMAGE)
    {
        this.damage = _damage;
        this.isPlayer = _isPlayer;
    }
}
