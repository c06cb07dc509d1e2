/*
 * Pages the sync-exception log, filtered by request type, employee and creation date. Each row is
 * projected into SyncLogExceptionModel, so only the listed columns are read. ToPagingResult is
 * called synchronously, and its result is wrapped in an already completed task.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories
{
    public class SyncLogExceptionRepo : ISyncLogExceptionRepo
    {
        private readonly WorkflowContext _context;

        public SyncLogExceptionRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Newest exceptions first unless the search sorts otherwise; the date bounds compare dates
        /// only.
        /// </summary>
        public Task<PagingResult<SyncLogExceptionModel>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel search)
        {
            var query = _context.SyncLogExceptions.AsNoTracking().AsQueryable();
            if (search.SrchRequestTypeId.HasValue)
                query = query.Where(p => p.RequestTypeId == search.SrchRequestTypeId);
            if (search.SrchEmployeeCode.HasValue)
                query = query.Where(p => p.EmployeeCode == search.SrchEmployeeCode);
            // The from bound starts at midnight of the from date, whatever time of day it carries.
            if (search.SrchFromDate.HasValue)
                query = query.Where(p => p.CreationDate >= search.SrchFromDate.Value.Date);
            // The to bound is the next midnight and is exclusive, so the whole to-date is kept.
            // Example: a to-date at 15:30 still keeps a row created at 23:59 that day.
            if (search.SrchToDate.HasValue)
                query = query.Where(p => p.CreationDate < search.SrchToDate.Value.Date.AddDays(1));

            var result = query.OrderByDescending(p => p.CreationDate)
                .Select(p => new SyncLogExceptionModel
                {
                    SyncLogExceptionCode = p.SyncLogExceptionCode,
                    RequestTypeId = p.RequestTypeId,
                    RequestCode = p.RequestCode,
                    EmployeeCode = p.EmployeeCode,
                    ExceptionMessage = p.ExceptionMessage,
                    CreationDate = p.CreationDate
                })
                .ToPagingResult(search);
            return Task.FromResult(result);
        }
    }
}
