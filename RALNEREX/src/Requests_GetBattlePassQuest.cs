/*
 * Requests battle pass quest data, passing IsGetData through from the caller. Read takes, in
 * order, an int reset time, four strings for reward level and daily, weekly and linear quests, and
 * an int current season. Execute is empty, so nothing is applied on receipt.
 */
using LiteNetLib.Utils;
using System.Text;

public class GetBattlePassQuestRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public bool IsGetData;

    public GetBattlePassQuestRequest(bool getData)
    {
        IsGetData = getData;
        this.RequestType = RALNEREX.UnityNetwork.RequestType.GET_QUEST_BATTLEPASS;
    }
}


public class GetBattlePassQuestResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public int TimeReset;
    public string RewardLevel;
    public string DailyQuest;
    public string WeeklyQuest;
    public string LinearQuest;
    public int CurSeason;

    public GetBattlePassQuestResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
        TimeReset = reader.GetInt();
        RewardLevel = reader.GetString();
        DailyQuest = reader.GetString();
        WeeklyQuest = reader.GetString();
        LinearQuest = reader.GetString();
        CurSeason = reader.GetInt();
    }

    public override void Execute()
    {
    }
}
