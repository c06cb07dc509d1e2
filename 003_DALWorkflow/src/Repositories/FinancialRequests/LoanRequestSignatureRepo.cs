/*
 * Reads and advances the signing chain of a loan request. GetLoanRequestsSignatures lists a
 * request's steps in order, with signer, status and requesting employee loaded.
 * GetSignatureIdForNotificationFirstSign picks the step to notify. SaveSignature loads the tracked
 * request with its chain and passes the matching stored row to SignatureChain.MoveOn with a setter
 * for DepartmentApproval. Changes are only tracked here, and the caller's SaveChanges writes them.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Enums;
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
            // These rows are tracked, unlike the no-tracking read in the air-ticket signature
            // repository.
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
            // FirstOrDefault on a long gives 0 when no step is current.
            return _context.LoanRequestSignatures
                .Where(p => p.LoanRequestId == loanRequestId && p.Turn == (byte)SignatoryTurn.Current)
                .OrderBy(p => p.StepNumber)
                .Select(p => p.LoanRequestSignatureId)
                .FirstOrDefault();
        }

        public LoanRequestSignature GetSignatureById(long id)
        {
            return _context.LoanRequestSignatures.Include(s => s.LoanRequestCodeNavigation).FirstOrDefault(s => s.LoanRequestSignatureId == id);
        }

        public int SaveSignature(LoanRequestSignature signature, out long signatureId)
        {
            // First throws when the request or the stored signature is missing.
            var request = _context.LoanRequests.Include(p => p.LoanRequestSignatures)
                .First(p => p.LoanRequestId == signature.LoanRequestId);
            var stored = request.LoanRequestSignatures.First(s => s.LoanRequestSignatureId == signature.LoanRequestSignatureId);
            signatureId = stored.LoanRequestSignatureId;
            // The next signer is the UserId of MoveOn's result, or 0 when it returns null.
            // signatureId is the stored step's id, not the next step's.
            return SignatureChain.MoveOn(request.LoanRequestSignatures.ToList(), stored, signature, signature.Approved, a => request.DepartmentApproval = a)?.UserId ?? 0;
        }
    }
}
