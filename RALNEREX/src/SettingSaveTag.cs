/// <summary>
/// Key strings for player settings; sound and music each have a plain key and a separate Value key.
/// </summary>
public class SettingSaveTag
{
    public const string QualitySetting = "QualitySetting";

    public const string Sound = "Sound";
    public const string SoundValue = "SoundValue";

    public const string Music = "Music";
    public const string MusicValue = "MusicValue";
    public const string FrameRate = "FrameRate";
    public const string DropdownNoti = "DropdownNoti";
}
