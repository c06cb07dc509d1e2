/*
 * Extends the generic ISignatureRepo for loan request signatures with a list read and a lookup of
 * the signature id used for first-sign notification.
 */
using System.Collections.Generic;
using DAL.Workflow.Entities.FinancialRequests;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface ILoanRequestSignatureRepo : ISignatureRepo<LoanRequestSignature>
    {
        List<LoanRequestSignature> GetLoanRequestsSignatures(long id);
        long GetSignatureIdForNotificationFirstSign(long loanRequestId);
    }
}
