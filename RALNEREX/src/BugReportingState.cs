/// <summary>
/// Stages of the bug-report flow, Idle = 0 through SubmittingForm = 3.
/// </summary>
public enum BugReportingState
{
    Idle,
    CreatingBugReport,
    ShowingForm,
    SubmittingForm
}
