/// <summary>
/// The main menu's screens, by their index in MainMenuUI.ListUI. The numbers follow
/// LastestMainMenuUI (PVE_UI = 5, GAME_MODE = 6) and the quest redirect that opens the inventory
/// with 1.
/// </summary>
public enum MenuUI
{
    Home = 0,
    Inventory = 1,
    PVE = 5,
    Battle = 6
}
