using DAL.Workflow.Entities;
using System.Linq;
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IDisclaimerRequestSignatureRepo
    {
        List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int requestCode);
        void AddRange(IEnumerable<DisclaimerRequestSignature> signatures);
        /// <summary>
        /// The id of the first open signature of the request's disclaimer, 0 when there is none.
        /// </summary>
        long GetSignatureIdForNotificationFirstSign(int requestCode);
        DisclaimerRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(DisclaimerRequestSignature signature, out long signatureId);
    }
}
