namespace MessageBox
{
    /// <summary>The button sets a message box can show.</summary>
    public enum Buttons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel
    }

    /// <summary>Which of the shown buttons is the default one.</summary>
    public enum DefaultButton
    {
        Button1,
        Button2,
        Button3
    }

    /// <summary>The button the player pressed.</summary>
    public enum DialogResult
    {
        None,
        Ok,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }

    /// <summary>
    /// Called with the pressed button. Returning true closes the message; false keeps it open.
    /// </summary>
    public delegate bool Callback(DialogResult result);
}
