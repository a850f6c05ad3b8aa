/// <summary>
/// Dialog show and hide states, with None = 0 as the default.
/// </summary>
public enum DialogState
{
    None,
    Showing,
    Shown,
    Hiding,
    Hidden
}
