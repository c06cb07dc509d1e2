/*
 * Extends the generic ISignatureRepo for air ticket request signatures with a list read by int
 * request id.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IAirTicketRequestSignatureRepo : ISignatureRepo<WF_AirTicketRequestSignature>
    {
        List<WF_AirTicketRequestSignature> GetAirTicketRequestsSignatures(int id);
    }
}
