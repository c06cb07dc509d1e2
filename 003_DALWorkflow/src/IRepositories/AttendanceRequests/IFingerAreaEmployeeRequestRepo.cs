namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IFingerAreaEmployeeRequestRepo
    {
    }
}
