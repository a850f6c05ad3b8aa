/*
 * Carries the same two HP values as the PvP report, but is sent under the PVE message type.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class MC2S_UpdateHPPVE : SGUBaseMessageToServer
{
    public int playerHP;
    public int challengerHP;
    public MC2S_UpdateHPPVE(int _playerHP, int _challengerHP) : base(MessageToServer.UPDATE_HP_PVE) {
        playerHP = _playerHP;
        challengerHP = _challengerHP;
    }
}
