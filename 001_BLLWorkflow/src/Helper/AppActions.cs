namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Action codes written to the log.
    /// </summary>
    public enum AppActions
    {
        AutoApproveSignature = 721
    }
}
