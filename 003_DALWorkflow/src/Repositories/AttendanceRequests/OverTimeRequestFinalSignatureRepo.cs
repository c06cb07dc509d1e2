using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeRequestFinalSignatureRepo : IOverTimeRequestFinalSignatureRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeRequestFinalSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<OverTimeRequestFinalSignature> GetOverTimeRequestsFinalSignatures(int overTimeRequestId)
        {
            return _context.Set<OverTimeRequestFinalSignature>()
                .Where(p => p.OverTimeRequestId == overTimeRequestId)
                .OrderBy(p => p.StepNumber);
        }

        public long GetSignatureIdForNotificationFirstSign(int overTimeRequestId)
        {
            return _context.Set<OverTimeRequestFinalSignature>()
                .Where(p => p.OverTimeRequestId == overTimeRequestId)
                .OrderBy(p => p.StepNumber)
                .ThenBy(p => p.OverTimeRequestFinalSignatureId)
                .Select(p => p.OverTimeRequestFinalSignatureId)
                .FirstOrDefault();
        }
    }
}
