/*
 * Gives query access to overtime requests and stages their final signatures for insertion;
 * single-request reads share one include set through GetByIdAsQueryable.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeRequestRepo : IOverTimeRequestRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<OverTimeRequest> GetAllQueryable()
        {
            return _context.Set<OverTimeRequest>();
        }

        public OverTimeRequest GetById(int id)
        {
            // Runs the queryable below, so it loads the same navigations and returns null when no
            // request matches.
            return GetByIdAsQueryable(id).FirstOrDefault();
        }

        public IQueryable<OverTimeRequest> GetByIdAsQueryable(int id)
        {
            // Left unexecuted so callers can add filters or projections before the single query
            // runs.
            return _context.Set<OverTimeRequest>()
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WfOverTimeRequestSignatures)
                .Where(p => p.OverTimeRequestId == id);
        }

        public void SaveRequestFinalSignatures(List<OverTimeRequestFinalSignature> finalSignatures)
        {
            // Only marks the rows as Added; they are inserted when the context is saved, and an
            // empty list adds nothing.
            _context.Set<OverTimeRequestFinalSignature>().AddRange(finalSignatures);
        }
    }
}
