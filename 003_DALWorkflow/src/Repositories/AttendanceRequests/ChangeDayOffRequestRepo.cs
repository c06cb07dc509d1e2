/*
 * Loads change-day-off requests by id, either as a tracked entity with its signatures and track or
 * as a composable query with its employee and track.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class ChangeDayOffRequestRepo : IChangeDayOffRequestRepo
    {
        private readonly WorkflowContext _context;

        public ChangeDayOffRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WF_ChangeDayoffRequest GetById(long id)
        {
            return _context.ChangeDayoffRequests
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .Include(p => p.WF_Track)
                .FirstOrDefault(p => p.ChangeDayoffRequestId == id);
        }

        /// <summary>
        /// Returns an unexecuted query, so the caller decides when it runs. The includes only take
        /// effect if the caller keeps the entity shape rather than projecting to other fields.
        /// </summary>
        public IQueryable<WF_ChangeDayoffRequest> GetByIdAsQueryable(long id)
        {
            return _context.ChangeDayoffRequests
                .Include(p => p.Employees)
                .Include(p => p.WF_Track)
                .Where(p => p.ChangeDayoffRequestId == id);
        }
    }
}
