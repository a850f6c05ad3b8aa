/// <summary>
/// Logs when shown, and Close hides this dialog through UIManager by dialogName.
/// </summary>
public class UISampleDialog : UIDialog
{
    public override void Shown()
    {
        UnityEngine.Debug.Log("Sample show");
    }

    public void Close()
    {
        UIManager.HideDialog(dialogName);
    }
}
