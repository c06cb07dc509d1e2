/*
 * Reads permission requests with their signatures and lookup data, and updates two fields on a
 * tracked request; these updates take effect only when the shared context is saved.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class PermissionRequestRepo : IPermissionRequestRepo
    {
        private readonly WorkflowContext _context;

        public PermissionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public PermissionRequest GetById(long id)
        {
            // Returns null when no request has that id; the signatures, track, time-permission
            // type and employee are loaded with it.
            return _context.PermissionRequests
                .Include(p => p.PermissionRequestSignatures)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.TimePermissionTypeCodeNavigation)
                .Include(p => p.EmployeeCodeNavigation)
                .FirstOrDefault(p => p.PermissionRequestId == id);
        }

        public IQueryable<PermissionRequest> GetAllAsQueryable()
        {
            // Deferred, so callers add their own filters before it runs.
            return _context.PermissionRequests
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.EmployeeCodeNavigation);
        }

        public void UdatetRequestMissionPlace(long permissionRequestId, int missionPlaceCode)
        {
            // First throws when the id is unknown; only MissionPlaceCode changes on the tracked
            // row.
            var request = _context.PermissionRequests.First(p => p.PermissionRequestId == permissionRequestId);
            request.MissionPlaceCode = missionPlaceCode;
        }

        public void UpdateHREmailIsSent(double permissionRequestId)
        {
            // The cast to long drops any fraction, so 12.0 and 12.9 both look up request 12;
            // HREmailIsSent is only ever set to true here.
            var id = (long)permissionRequestId;
            var request = _context.PermissionRequests.First(p => p.PermissionRequestId == id);
            request.HREmailIsSent = true;
        }
    }
}
