/// <summary>
/// Values are explicit 0 to 8; new kinds can take 9 onward without renumbering these.
/// </summary>
public enum ClanMessageType
{
    NORMAL = 0,
    MEMBER_JOINED = 1,
    MEMBER_LEFT = 2,
    MEMBER_BE_KICKED = 3,
    MEMBER_PROMOTED = 4,
    MEMBER_DEMOTED = 5,
    CHANGE_SETTING = 6,
    SENT_INVITATION = 7, // 7 - sender - "You send invitation to join to <PlayerName>"
    ACCEPT_MEMBER_JOIN = 8
}
