namespace BLL.Workflow.Helper
{
    /// <summary>
    /// User types a signatory is looked up by: the employee, the direct manager, or the signed-in
    /// user (type 15 resolves through the user id).
    /// </summary>
    public enum EmployeeType
    {
        Employee = 1,
        DirectManager = 2,
        User = 15
    }
}
