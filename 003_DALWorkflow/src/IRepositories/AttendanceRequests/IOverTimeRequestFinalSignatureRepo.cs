using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IOverTimeRequestFinalSignatureRepo
    {
        List<OverTimeRequestFinalSignature> GetOverTimeRequestsFinalSignatures(long overTimeRequestId);
        /// <summary>
        /// The id of the first final signature of the request, 0 when there is none.
        /// </summary>
        long GetSignatureIdForNotificationFirstSign(int overTimeRequestId);
    }
}
