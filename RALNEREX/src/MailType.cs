/// <summary>
/// Values are explicit 0 to 3; the trailing comments group each kind as system, message or notice.
/// </summary>
public enum MailType
{
    SYSTEM = 0, //SYSTEM
    PRIVATE_CHAT = 1, //message
    CLAN_MESSAGE = 2, //notice
    CLAN_INVITATION = 3 //message
}
