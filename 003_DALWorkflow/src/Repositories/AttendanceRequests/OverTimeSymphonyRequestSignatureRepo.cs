/*
 * Holds the shared workflow context for symphony overtime signatures and defines no operations of
 * its own, so it reads and writes nothing.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeSymphonyRequestSignatureRepo : IOverTimeSymphonyRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeSymphonyRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
