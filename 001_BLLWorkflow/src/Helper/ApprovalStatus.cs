namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Department decision on a request: still in process, or approved.
    /// </summary>
    public enum ApprovalStatus : byte
    {
        InProcess = 0,
        Approved = 1
    }
}
