/// <summary>
/// Values are explicit 0 to 3, so reordering members keeps each number.
/// </summary>
public enum ClanAction
{
    ACCEPT = 0, //- chấp nhận lời mời/xin gia nhập
    REFUSE = 1, //- từ chối lời mời/xin gia nhập
    REMOVE = 2, //-kích bỏ thành viên / hủy lời mời
    SEND = 3    //-gửi lời mời vào clab
}
