using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationsRequestSignatureRepo
    {
        /// <summary>
        /// Whether the user's employee is the replacement employee of the combined vacation request.
        /// </summary>
        bool CheckIsReplacementEmployee(int actionBy, long unitNumber);
        List<CombinedVacationRequestSignature> GetCombinedVacationsRequestSignature(long id);
        CombinedVacationRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(CombinedVacationRequestSignature signature, out long signatureId);
    }
}
