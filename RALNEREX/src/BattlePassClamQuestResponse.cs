/*
 * Reads the reply to a battle pass quest claim: the quest id, then battle stars, gold, gem and
 * material as ints in that order. Execute is empty, so no local state changes.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;
using LiteNetLib.Utils;

public class BattlePassClamQuestResponse : SGUBaseReceiveResponse {
    public string questId;
    public int BattleStar;
    public int RewardGold;
    public int RewardGem;
    public int RewardMaterial;
    public BattlePassClamQuestResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader)
    {
        this.questId = reader.GetString();
        this.BattleStar = reader.GetInt();
        this.RewardGold = reader.GetInt();
        this.RewardGem = reader.GetInt();
        this.RewardMaterial = reader.GetInt();
    }

    public override void Execute()
    {
    }
}
