namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types of the new hire request signatures, by the receiver.
    /// </summary>
    public enum commonEmailTemplates
    {
        NewHireRequest = 36,
        NewHireRequestEmployee = 37,
        NewHireRequestManager = 38
    }
}
