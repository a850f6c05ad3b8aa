/// <summary>
/// Dialog whose Close method hides it through UIManager by its dialogName.
/// </summary>
public class UISampleDialogAlt : UIDialog
{
    public void Close()
    {
        UIManager.HideDialog(dialogName);
    }
}
