using System.Collections.Generic;
using DAL.Workflow.Entities.FinancialRequests;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface ILoanRequestSignatureRepo
    {
        List<LoanRequestSignature> GetLoanRequestsSignatures(long id);
        long GetSignatureIdForNotificationFirstSign(long loanRequestId);
        LoanRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(LoanRequestSignature signature, out long signatureId);
    }
}
