namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Department decision on a request.
    /// </summary>
    public enum DepartmentApprovalStatus : byte
    {
        Pending = 0,
        Approved = 1
    }
}
