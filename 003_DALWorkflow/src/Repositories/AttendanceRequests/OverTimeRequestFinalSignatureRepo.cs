/*
 * Reads the final-signature rows of an overtime request: the full ordered list for display, and
 * the id of the earliest step for notification.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeRequestFinalSignatureRepo : IOverTimeRequestFinalSignatureRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeRequestFinalSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<OverTimeRequestFinalSignature> GetOverTimeRequestsFinalSignatures(long overTimeRequestId)
        {
            // Sorted by StepNumber, with the request's employee, the signer's employee and the
            // status loaded; an unknown id gives an empty list.
            return _context.Set<OverTimeRequestFinalSignature>()
                .Include(p => p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation)
                .Include(p => p.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Where(p => p.OverTimeRequestId == overTimeRequestId)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }

        public long GetSignatureIdForNotificationFirstSign(int overTimeRequestId)
        {
            // Picks the lowest StepNumber and breaks ties by the smaller signature id; for steps
            // 1, 1, 2 with ids 9, 7, 3 it returns 7. Returns 0 when the request has no final
            // signatures.
            return _context.Set<OverTimeRequestFinalSignature>()
                .Where(p => p.OverTimeRequestId == overTimeRequestId)
                .OrderBy(p => p.StepNumber)
                .ThenBy(p => p.OverTimeRequestFinalSignatureId)
                .Select(p => p.OverTimeRequestFinalSignatureId)
                .FirstOrDefault();
        }
    }
}
