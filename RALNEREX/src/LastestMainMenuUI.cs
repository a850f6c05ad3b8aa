/// <summary>
/// Main-menu screen markers; NONE is 0, and PVE_UI and GAME_MODE have explicit values 5 and 6.
/// </summary>
public enum LastestMainMenuUI
{
    NONE = 0,
    PVE_UI = 5 ,
    GAME_MODE = 6
}
