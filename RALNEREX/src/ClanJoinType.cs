/// <summary>
/// Values are explicit 0 to 2; OPEN is the default zero.
/// </summary>
public enum ClanJoinType
{
    OPEN = 0, //xin gia nhập đc luôn
    INVITATION = 1, //caanf lời mời mơ được vào
    CLOSED = 2 //dong cửa
}
