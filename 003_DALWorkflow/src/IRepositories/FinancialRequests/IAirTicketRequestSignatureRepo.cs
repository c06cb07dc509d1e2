using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IAirTicketRequestSignatureRepo
    {
        List<WF_AirTicketRequestSignature> GetAirTicketRequestsSignatures(int id);
    }
}
