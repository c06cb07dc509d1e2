using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class FingerAreaEmployeeRequestRepo : IFingerAreaEmployeeRequestRepo
    {
        private readonly WorkflowContext _context;

        public FingerAreaEmployeeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
