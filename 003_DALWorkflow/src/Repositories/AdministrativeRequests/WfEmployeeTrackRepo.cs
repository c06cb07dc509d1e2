/*
 * Resolves which workflow track applies to an employee for a request type. A direct
 * employee-to-track assignment is used first; otherwise tracks are matched by the employee's
 * level, then by general type, and finally the request type's default tracks. Only active tracks
 * with the requested overload-budget flag take part. CheckIsValidTrack repeats this resolution in
 * order to accept or refuse a chosen track.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class WfEmployeeTrackRepo : IWfEmployeeTrackRepo<WfEmployeeTrack>
    {
        private readonly WorkflowContext _context;

        public WfEmployeeTrackRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the lowest-coded direct assignment with its Track loaded, or null. Rows with a
        /// null EmployeeCode, which serve as level rules, never match here.
        /// </summary>
        public WfEmployeeTrack GetEmployeeTrack(int employeeId, int requestTypeId, bool isOverloadBudget)
        {
            return _context.WfEmployeeTracks.Include(e => e.Track).AsNoTracking()
                .Where(e => e.EmployeeCode == employeeId && e.Track.RequestTypeId == requestTypeId && e.Track.IsActive
                            && e.Track.IsOverloadBudget == isOverloadBudget)
                .OrderBy(e => e.EmployeeTrackCode)
                .FirstOrDefault();
        }

        /// <summary>
        /// Each fallback is used only when it yields at least one track. For example, an employee
        /// whose level has no track rows but whose general type has two gets those two, ordered by
        /// TrackId.
        /// </summary>
        public List<WfTrack> GetTrackByLevelsOrGeneralType(int employeeId, int requestTypeId, bool isOverloadBudget, int? otherCode)
        {
            // otherCode, when given, decides which employee's level and general type are looked up
            // instead of employeeId.
            int employeeCode = otherCode ?? employeeId;
            var employee = _context.Employees.AsNoTracking().Where(e => e.EmployeeCode == employeeCode)
                .Select(e => new { e.LevelCode, e.GeneralTypeCode }).FirstOrDefault();

            // Kept as an unexecuted query so each fallback below adds its own filter to the same
            // base conditions.
            var tracks = _context.WfTracks.AsNoTracking()
                .Where(t => t.RequestTypeId == requestTypeId && t.IsActive && t.IsOverloadBudget == isOverloadBudget);

            if (employee != null && employee.LevelCode.HasValue)
            {
                // Level rules are WfEmployeeTracks rows with no EmployeeCode and a matching
                // LevelCode.
                var byLevel = tracks.Where(t => _context.WfEmployeeTracks.Any(e => e.TrackId == t.TrackId && e.EmployeeCode == null && e.LevelCode == employee.LevelCode))
                    .OrderBy(t => t.TrackId).ToList();
                if (byLevel.Count > 0)
                    return byLevel;
            }

            if (employee != null && employee.GeneralTypeCode.HasValue)
            {
                var byGeneralType = tracks.Where(t => _context.WfTrackGeneralTypes.Any(g => g.TrackId == t.TrackId && g.GeneralTypeCode == employee.GeneralTypeCode))
                    .OrderBy(t => t.TrackId).ToList();
                if (byGeneralType.Count > 0)
                    return byGeneralType;
            }

            // Also reached when the employee does not exist or has neither a level nor a general
            // type; the result can be empty.
            return tracks.Where(t => t.IsDefault).OrderBy(t => t.TrackId).ToList();
        }

        /// <summary>
        /// Returns the TrackId of the lowest-coded direct assignment, not its EmployeeTrackCode,
        /// and 0 when there is none. Unlike GetEmployeeTrack it does not filter on the
        /// overload-budget flag.
        /// </summary>
        public int GetEmployeeTrackCode(int employeeId, int requestTypeId)
        {
            return _context.WfEmployeeTracks.AsNoTracking()
                .Where(e => e.EmployeeCode == employeeId && e.Track.RequestTypeId == requestTypeId && e.Track.IsActive)
                .OrderBy(e => e.EmployeeTrackCode)
                .Select(e => e.TrackId)
                .FirstOrDefault();
        }

        /// <summary>
        /// The track must exist, be active and belong to the request type. A direct assignment is
        /// then enough; otherwise the track must appear in the fallback list built with the track's
        /// own overload-budget flag.
        /// </summary>
        public bool CheckIsValidTrack(int employeeId, int requestTypeId, int trackCode)
        {
            var track = _context.WfTracks.AsNoTracking()
                .FirstOrDefault(t => t.TrackId == trackCode && t.RequestTypeId == requestTypeId && t.IsActive);
            if (track == null)
                return false;

            if (_context.WfEmployeeTracks.Any(e => e.EmployeeCode == employeeId && e.TrackId == trackCode))
                return true;

            return GetTrackByLevelsOrGeneralType(employeeId, requestTypeId, track.IsOverloadBudget, null)
                .Any(t => t.TrackId == trackCode);
        }
    }
}
