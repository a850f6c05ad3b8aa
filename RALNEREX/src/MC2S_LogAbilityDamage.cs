/*
 * Message that sends an ability damage amount to the server, with an isPlayer flag.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_LogAbilityDamage : SGUBaseMessageToServer
{
    public int damage;
    public bool isPlayer;
    public MC2S_LogAbilityDamage(int _damage, bool _isPlayer) : base(MessageToServer.LOG_ABILITY_DAMAGE)
    {
        this.damage = _damage;
        this.isPlayer = _isPlayer;
    }
}
