/*
 * Fetches one fingerprint request by id, together with its signatures, track record, position
 * tasks and area units, in a single query.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class FingerPrintRequestRepo : IFingerPrintRequestRepo
    {
        private readonly WorkflowContext _context;

        public FingerPrintRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public FingerPrintRequest GetById(long id)
        {
            // Returns null when no request has that id; the loaded collections are tracked, so
            // changes to them are saved with the context.
            return _context.FingerPrintRequests
                .Include(p => p.FingerPrintRequestSignature)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.FingerPrintRequestPositionTasks)
                .Include(p => p.FingerPrintRequestAreaUnits)
                .FirstOrDefault(p => p.FingerPrintRequestId == id);
        }
    }
}
