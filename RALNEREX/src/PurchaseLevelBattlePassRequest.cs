/*
 * Requests buying LevelCount battle pass levels, taken from the constructor argument.
 */
using RALNEREX.UnityNetwork;

public class PurchaseLevelBattlePassRequest : SGUBaseRequest
{
    public int LevelCount;

    public PurchaseLevelBattlePassRequest(int _level)
    {
        LevelCount = _level;
        RequestType = RequestType.PUSCHASE_LEVEL_BATTLEPASS;
    }
}
