using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationsRequestSignatureRepo : ISignatureRepo<CombinedVacationRequestSignature>
    {
        /// <summary>
        /// Whether the user's employee is the replacement employee of the combined vacation request.
        /// </summary>
        bool CheckIsReplacementEmployee(int actionBy, long unitNumber);
        List<CombinedVacationRequestSignature> GetCombinedVacationsRequestSignature(long id);
    }
}
