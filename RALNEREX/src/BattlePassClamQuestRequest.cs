/*
 * Request to claim a battle pass quest reward, identified by the quest id and its category string.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BattlePassClamQuestRequest : SGUBaseRequest {
    public string id;
    public string QuestCategory;

    public BattlePassClamQuestRequest(string _id, string questCategory) : base()
    {
        id = _id;
        this.QuestCategory = questCategory;
        this.RequestType = RequestType.CLAM_QUEST_BATTLEPASS;
    }
}
