/// <summary>
/// NONE is -1 so that zero stays MEMBER; LEADER is 10, leaving a gap above CO_LEADER.
/// </summary>
public enum ClanMemberType
{
    NONE = -1,
    MEMBER = 0, //thành viên
    ELDER = 1, //bô lão
    CO_LEADER = 2, //phó lãnh đạo
    LEADER = 10 //lãnh dạo
}
