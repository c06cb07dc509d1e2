using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CompensationDayOfRequestSignatureRepo : ICompensationDayOfRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
