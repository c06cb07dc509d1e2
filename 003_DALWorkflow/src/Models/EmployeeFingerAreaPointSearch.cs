namespace DAL.Workflow.Models
{
    public class EmployeeFingerAreaPointSearch
    {
    }
}
