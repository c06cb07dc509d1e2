namespace DAL.Workflow
{
    /// <summary>
    /// DepartmentApproval of a master request.
    /// </summary>
    public enum departmentApproval : byte
    {
        Pending = 0,
        Approved = 1,
        Refused = 2
    }
}
