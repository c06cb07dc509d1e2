/*
 * Asynchronously loads every signature row of one overtime request from the symphony signature
 * set, untracked and in step order.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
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

        public Task<List<OverTimeSymphonyRequestSignature>> GetAllSignaturesByOverTimeRequestId(long id)
        {
            // The task must be awaited before the context runs another query, since one context
            // does not allow overlapping operations; the signer is loaded through SecurityUser,
            // and an unknown id yields an empty list.
            return _context.OverTimeSymphonyRequestSignatures.AsNoTracking()
                .Include(s => s.OverTimeSymphonyRequestnavigation.EmployeeCodeNavigation)
                .Include(s => s.SecurityUser.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.OverTimeRequestId == id)
                .OrderBy(s => s.StepNumber)
                .ToListAsync();
        }
    }
}
