/*
 * Request to claim the battle pass reward for the given level, sent as CLAM_REWARD_BATTLEPASS.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BattlePassClamPromotionRequest : SGUBaseRequest
{
    public int LevelReward;
    
	public BattlePassClamPromotionRequest(int _level) : base()
	{
        this.LevelReward = _level;
		this.RequestType = RequestType.CLAM_REWARD_BATTLEPASS;
	}
}
