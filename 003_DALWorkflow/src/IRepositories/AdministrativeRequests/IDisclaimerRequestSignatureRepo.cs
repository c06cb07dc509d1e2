using DAL.Workflow.Entities;
using System.Linq;
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IDisclaimerRequestSignatureRepo : ISignatureRepo<DisclaimerRequestSignature>
    {
        List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int requestCode);
        void AddRange(IEnumerable<DisclaimerRequestSignature> signatures);
        /// <summary>
        /// The id of the first open signature of the request's disclaimer, 0 when there is none.
        /// </summary>
        long GetSignatureIdForNotificationFirstSign(int requestCode);
    }
}
