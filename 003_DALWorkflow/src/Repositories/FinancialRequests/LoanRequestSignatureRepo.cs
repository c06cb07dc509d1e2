using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class LoanRequestSignatureRepo : ILoanRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public LoanRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<LoanRequestSignature> GetLoanRequestsSignatures(long id)
        {
            return _context.LoanRequestSignatures
                .Include(p => p.UserCodeNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.LoanRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation)
                .Where(p => p.LoanRequestId == id)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }

        /// <summary>
        /// The signature now pending (turn 0) with the lowest step; 0 when there is none.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long loanRequestId)
        {
            return _context.LoanRequestSignatures
                .Where(p => p.LoanRequestId == loanRequestId && p.Turn == 0)
                .OrderBy(p => p.StepNumber)
                .Select(p => p.LoanRequestSignatureId)
                .FirstOrDefault();
        }
    }
}
