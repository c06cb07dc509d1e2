using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CompensationDayOfRequestFinalSignatureRepo : ICompensationDayOfRequestFinalSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestFinalSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
