/*
 * Reads the reply to a battle pass level claim: the level, the gold and gem amounts, and an
 * optional chest reward. Execute is empty, so nothing is applied to the player here.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;
using LiteNetLib.Utils;

public class BattlePassClamPromotionResponse : SGUBaseReceiveResponse 
{
    public int LevelReward;
    public int RewardGold;
    public int RewardGem;
    public ChestRewardResponse rewardContent;

    
	public BattlePassClamPromotionResponse(int errorCode) : base(errorCode) { }

	public override void Read(NetDataReader reader)
	{
        this.LevelReward = reader.GetInt();
        this.RewardGold = reader.GetInt();
        this.RewardGem = reader.GetInt();

        // The reward content is read only when bytes remain after the three ints.
        if (reader.AvailableBytes > 0)
        {
            this.rewardContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
        }
    }
		
	public override void Execute() 
	{	        
    }
}
