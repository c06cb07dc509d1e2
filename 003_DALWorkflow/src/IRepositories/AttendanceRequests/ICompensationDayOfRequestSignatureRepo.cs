/*
 * Extends the generic ISignatureRepo for compensation day-of-rest signatures and adds a list read
 * by long request id.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICompensationDayOfRequestSignatureRepo : ISignatureRepo<CompensationRequestForADayOfRestSignature>
    {
        List<CompensationRequestForADayOfRestSignature> GetCompensationRequestsSignatures(long id);
    }
}
