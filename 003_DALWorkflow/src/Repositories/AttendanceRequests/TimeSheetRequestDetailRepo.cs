using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class TimeSheetRequestDetailRepo : ITimeSheetRequestDetailRepo
    {
        private readonly WorkflowContext _context;

        public TimeSheetRequestDetailRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
