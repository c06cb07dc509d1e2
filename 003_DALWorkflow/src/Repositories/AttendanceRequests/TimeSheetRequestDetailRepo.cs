/*
 * Loads a master workflow request with its time-sheet detail lines and their monthly effect type,
 * totals one effect type over a set of requests, and flags edited lines for update in the shared
 * context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class TimeSheetRequestDetailRepo : ITimeSheetRequestDetailRepo
    {
        private readonly WorkflowContext _context;

        public TimeSheetRequestDetailRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its TimeSheetRequestDetail; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            // The effect type is loaded through each detail line, so callers can read it without
            // another query.
            return _context.WfMasterRequests.Include(p => p.TimeSheetRequestDetail).ThenInclude(d => d.MonthlyEffectTypeNavigation).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// The total amount of the effect type over the given requests' lines.
        /// </summary>
        public decimal? GetAmountTimeSheetRequestInPerMonth(List<int> masterRequestCodes, int monthlyEffectTypeCode)
        {
            // The code list becomes an IN filter, so only lines of the listed requests with the
            // matching effect type are summed; for lines of 2.5 and 4 the total is 6.5.
            return _context.TimeSheetRequestDetails
                .Where(d => masterRequestCodes.Contains(d.MasterRequestCode) && d.MonthlyEffectTypeCode == monthlyEffectTypeCode)
                .Sum(d => d.Amount);
        }

        public void Edit(List<TimeSheetRequestDetail> entities)
        {
            // Each entity is attached if untracked and every property is flagged as changed, so
            // all rows are fully written at the next save; an empty list changes nothing.
            foreach (var entity in entities)
                _context.Entry(entity).State = EntityState.Modified;
        }
    }
}
