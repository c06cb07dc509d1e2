using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CombinedVacationsRequestSignatureRepo : ICombinedVacationsRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationsRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
