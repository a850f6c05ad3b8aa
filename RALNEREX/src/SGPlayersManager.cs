/// <summary>
/// Holds the signed-in player (PlayerMe) and the opponent of the current battle (Challenger).
/// </summary>
public class SGPlayersManager : Singleton<SGPlayersManager>
{
    public static PlayerMeModel PlayerMe { get; private set; }

    public static PlayerModel Challenger { get; set; }

    /// <summary>
    /// Called after each PlayFab sign-in: the player's data is then filled by
    /// PlayerMe.GetPlayerCombinedInfo.
    /// </summary>
    public void CreatePlayerMe(string playFabId, string displayName)
    {
        PlayerMe = new PlayerMeModel(playFabId, displayName);
    }

    /// <summary>
    /// On disconnect: the player's data is dropped, the object stays so screens still closing can
    /// read it.
    /// </summary>
    public void ClearData()
    {
        if (PlayerMe != null)
            PlayerMe.ClearAllData();
        Challenger = null;
    }
}
