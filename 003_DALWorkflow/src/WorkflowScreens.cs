namespace DAL.Workflow
{
    /// <summary>
    /// Screen (menu) codes that log entries are recorded against.
    /// </summary>
    public enum WorkflowScreens
    {
        ChangeDaysOffSignature = 722
    }
}
