/// <summary>
/// Sign-in methods, ANDROID_DEVICE = 0 through FACEBOOK = 4.
/// </summary>
public enum GameAuthType
{
    ANDROID_DEVICE = 0,
    GOOGLE_PLAY,
    IOS_DEVICE,
    GAME_CENTER,
    FACEBOOK
}
