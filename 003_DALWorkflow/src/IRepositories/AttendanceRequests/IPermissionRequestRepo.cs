using DAL.Workflow.Entities.AttendanceRequests;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPermissionRequestRepo
    {
        /// <summary>
        /// The request with its signatures, track and permission type, or null.
        /// </summary>
        PermissionRequest GetById(long id);
        IQueryable<PermissionRequest> GetAllAsQueryable();
        void UdatetRequestMissionPlace(long permissionRequestId, int missionPlaceCode);
        void UpdateHREmailIsSent(double permissionRequestId);
    }
}
