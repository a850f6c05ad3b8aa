/// <summary>
/// Main-menu elements a tutorial can point at, with explicit values 0 to 13 in declaration order.
/// </summary>
public enum UITutorialIndex
{
    ButtonLeaderBoard = 0,
    ChestsSlot = 1,
    PromotionalPackage = 2,
    Battle = 3,
    ButtonArenaCreative = 4,
    ButtonShop= 5,
    ButtonAbility = 6,
    ButtonEvent = 7,
    ButtonClan = 8,
    ButtonInventoryUI = 9,
    ButtonBattleLog = 10,
    ButtonUserInfo = 11,
    ButtonShowChatBoard = 12,
    ButtonShowPVE = 13
}
