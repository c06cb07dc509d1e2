using DAL.Workflow.Entities.AttendanceRequests;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IChangeDayOffRequestRepo
    {
        /// <summary>
        /// The request with its signatures and track, or null.
        /// </summary>
        WF_ChangeDayoffRequest GetById(long id);
        /// <summary>
        /// The request with its employee and track, as a query.
        /// </summary>
        IQueryable<WF_ChangeDayoffRequest> GetByIdAsQueryable(long id);
    }
}
