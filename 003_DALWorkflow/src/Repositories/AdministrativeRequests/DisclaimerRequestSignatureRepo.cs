using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class DisclaimerRequestSignatureRepo : IDisclaimerRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public DisclaimerRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int requestCode)
        {
            return _context.DisclaimerRequestSignatures.AsNoTracking()
                .Include(s => s.SecurityUserNavigation.EmployeeCodeNavigation)
                .Include(s => s.WFRequestStatusNavigation)
                .Where(s => s.RequestCode == requestCode)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public void AddRange(IEnumerable<DisclaimerRequestSignature> signatures)
        {
            _context.Set<DisclaimerRequestSignature>().AddRange(signatures);
        }

        public long GetSignatureIdForNotificationFirstSign(int requestCode)
        {
            return _context.Set<DisclaimerRequestSignature>()
                .Where(p => p.RequestCode == requestCode)
                .OrderBy(p => p.StepNumber)
                .ThenBy(p => p.DisclaimerRequestSignatureId)
                .Select(p => p.DisclaimerRequestSignatureId)
                .FirstOrDefault();
        }
    }
}
