using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICompensationDayOfRequestSignatureRepo
    {
        List<CompensationRequestForADayOfRestSignature> GetCompensationRequestsSignatures(long id);
        CompensationRequestForADayOfRestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(CompensationRequestForADayOfRestSignature signature, out long signatureId);
    }
}
