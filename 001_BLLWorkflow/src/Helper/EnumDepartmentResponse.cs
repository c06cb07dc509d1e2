namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A request's DepartmentApproval once its track has been signed.
    /// </summary>
    public enum EnumDepartmentResponse
    {
        NoActionTaken = 0,
        ApprovedActionTaken = 1,
        RefusedActionTaken = 2
    }
}
