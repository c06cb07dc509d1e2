/*
 * Finds active workflow tracks of a request type that are linked to an employee code through
 * WfOtherEmployeeTracks. All three queries count only tracks whose RequestTypeId matches and whose
 * IsActive is set.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class OtherEmployeeTrackRepo : IOtherEmployeeTrackRepo<WfOtherEmployeeTrack>
    {
        private readonly WorkflowContext _context;

        public OtherEmployeeTrackRepo(WorkflowContext context)
        {
            _context = context;
        }

        public bool IsHaveDifferentTrack(int otherCode, int requestTypeId)
        {
            // True for any such track of the other code, whatever its IsOverloadBudget value.
            return _context.WfOtherEmployeeTracks.Any(o => o.EmployeeCode == otherCode && o.Track.RequestTypeId == requestTypeId && o.Track.IsActive);
        }

        public WfTrack GetTrack(int employeeId, int requestTypeId, int otherCode, bool isOverloadBudget)
        {
            // Also requires the employee given by employeeId to be on the same track in
            // WfEmployeeTracks. Null when nothing matches. With several matches and no ordering,
            // any one of them may come back.
            return _context.WfOtherEmployeeTracks.AsNoTracking()
                .Where(o => o.EmployeeCode == otherCode && o.Track.RequestTypeId == requestTypeId && o.Track.IsActive
                            && o.Track.IsOverloadBudget == isOverloadBudget
                            && _context.WfEmployeeTracks.Any(e => e.EmployeeCode == employeeId && e.TrackId == o.TrackId))
                .Select(o => o.Track)
                .FirstOrDefault();
        }

        public WfOtherEmployeeTrack GetOtherEmpTrackFromDifferentTrack(int employeeId, int otherCode, int requestTypeId, bool isOverloadBudget)
        {
            // Unlike GetTrack, employeeId plays no part in the filter. The link with the lowest
            // OtherEmployeeTrackCode is returned, with its Track loaded.
            return _context.WfOtherEmployeeTracks.Include(o => o.Track).AsNoTracking()
                .Where(o => o.EmployeeCode == otherCode && o.Track.RequestTypeId == requestTypeId && o.Track.IsActive
                            && o.Track.IsOverloadBudget == isOverloadBudget)
                .OrderBy(o => o.OtherEmployeeTrackCode)
                .FirstOrDefault();
        }
    }
}
