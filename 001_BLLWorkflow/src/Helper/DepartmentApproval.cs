/*
 * Byte-backed enum whose only defined value, Approved, is 1.
 */
namespace BLL.Workflow.Helper
{
    public enum DepartmentApproval : byte
    {
        Approved = 1
    }
}
