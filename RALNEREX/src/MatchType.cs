/// <summary>
/// Match kinds: normal play, or a replay of an attack or a defense log.
/// </summary>
public enum MatchType
{
    NormalMatch = 0,
    ReplayMatch_AttackLog,
    ReplayMatch_DefenseLog
}
