using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IAirTicketRequestSignatureRepo
    {
        List<WF_AirTicketRequestSignature> GetAirTicketRequestsSignatures(int id);
        WF_AirTicketRequestSignature GetSignatureById(long id);
        /// <summary>
        /// Stores the signer's decision on the signature and moves the request's chain on
        /// (SignatureChain); returns the user code of the next signer now pending, else 0.
        /// </summary>
        int SaveSignature(WF_AirTicketRequestSignature signature, out long signatureId);
    }
}
