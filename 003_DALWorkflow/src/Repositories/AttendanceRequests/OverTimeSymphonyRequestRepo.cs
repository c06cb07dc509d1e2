using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeSymphonyRequestRepo : IOverTimeSymphonyRequestRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeSymphonyRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
