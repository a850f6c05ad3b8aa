/*
 * Holds the current match type and replay details; IsReplayMatch is true for both replay log
 * types.
 */
using UnityEngine;

public class MatchTypeManager : Singleton<MatchTypeManager>
{
    public MatchType matchType;

    public bool IsReplayMatch
    {
        get
        {
            return matchType == MatchType.ReplayMatch_AttackLog || matchType == MatchType.ReplayMatch_DefenseLog;
        }
    }

    public BattleLogDetailParam replayDetails;
}
