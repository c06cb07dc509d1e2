using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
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

        public List<CompensationRequestForADayOfRestSignature> GetCompensationRequestsSignatures(long id)
        {
            return _context.CompensationRequestForADayOfRestSignatures.AsNoTracking()
                .Include(s => s.CompensationRequestForAdayOfRest.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.CompensationRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }
    }
}
