/*
 * Data access for loan requests and for the rule checks built on them. The readers return requests
 * with different sets of related rows loaded, and GetAll leaves its query open for the caller to
 * page or filter further. Add, Edit, Remove, SaveRequestSignatures and SetBaseRequestCanceled only
 * change what the context tracks, so nothing reaches the database until the caller calls
 * SaveChanges. The counting and checking methods all skip rejected requests and look only at rows
 * whose MainType is CancelRequestType.MainRequest. Most of them take an optional loanRequestId
 * that is excluded, so a request being edited is not counted against itself.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class LoanRequestRepo : ILoanRequestRepo
    {
        private readonly WorkflowContext _context;

        public LoanRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Compared with DepartmentApproval, and rows holding this value are left out of every
        /// count and check below.
        /// </summary>
        private const byte Rejected = 2;

        /// <summary>
        /// Nothing runs here: the filters are composed on an IQueryable, and the caller's
        /// enumeration executes it. Each filter is added only when its search field has a value, so
        /// an empty search returns every request.
        /// </summary>
        public IQueryable<LoanRequest> GetAll(RequestSearchModel search)
        {
            var query = _context.LoanRequests
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.LoanTypeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.LoanRequestSignatures).ThenInclude(s => s.UserCodeNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .AsQueryable();
            // SrchUserId matches RecordAddBy, the user who entered the row, while SrchEmployeeId
            // matches the employee the loan is for. Both date bounds are inclusive.
            if (search.SrchUserId.HasValue)
                query = query.Where(p => p.RecordAddBy == search.SrchUserId);
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.RequestDate >= search.FromRequestDate);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.RequestDate <= search.ToRequestDate);
            return query.OrderByDescending(p => p.LoanRequestId);
        }

        /// <summary>
        /// The row is tracked and loads signatures and split rows, or null when missing.
        /// GetWithOutSigById loads the split rows only, and GetDetails adds the employee, creator
        /// and status.
        /// </summary>
        public LoanRequest GetById(long id)
        {
            return _context.LoanRequests
                .Include(p => p.LoanRequestSignatures)
                .Include(p => p.LoanRequestSplitDetails)
                .FirstOrDefault(p => p.LoanRequestId == id);
        }

        public LoanRequest GetDetails(long id)
        {
            return _context.LoanRequests
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.LoanRequestSignatures)
                .Include(p => p.LoanRequestSplitDetails)
                .FirstOrDefault(p => p.LoanRequestId == id);
        }

        public LoanRequest GetWithOutSigById(long id)
        {
            return _context.LoanRequests
                .Include(p => p.LoanRequestSplitDetails)
                .FirstOrDefault(p => p.LoanRequestId == id);
        }

        /// <summary>
        /// The entity is only marked Added; its id and any child rows in its collections are
        /// inserted when the context is saved.
        /// </summary>
        public void Add(LoanRequest entity)
        {
            _context.LoanRequests.Add(entity);
        }

        /// <summary>
        /// The edited values replace the stored row; split rows are replaced by the edited ones.
        /// </summary>
        public void Edit(LoanRequest entity)
        {
            // The stored row is loaded with its split rows so they can be replaced below.
            var stored = _context.LoanRequests.Include(p => p.LoanRequestSplitDetails).FirstOrDefault(p => p.LoanRequestId == entity.LoanRequestId);
            // With no stored row, the incoming graph is handed to Update as it is.
            if (stored == null)
            {
                _context.LoanRequests.Update(entity);
                return;
            }
            // SetValues copies scalar properties only and not navigation collections, which is why
            // the split rows are handled separately after it.
            _context.Entry(stored).CurrentValues.SetValues(entity);
            _context.LoanRequestSplitDetails.RemoveRange(stored.LoanRequestSplitDetails);
            foreach (var detail in entity.LoanRequestSplitDetails)
            {
                // The key is reset so EF treats each detail as a new row, rather than colliding
                // with the deleted tracked row that had the same key.
                detail.LoanRequestSplitDetailCode = 0;
                detail.LoanRequestId = stored.LoanRequestId;
                _context.LoanRequestSplitDetails.Add(detail);
            }
        }

        /// <summary>
        /// Dependent signature and split rows are marked for deletion before the request itself,
        /// and the single SaveChanges call deletes all of them together.
        /// </summary>
        public void Remove(LoanRequest entity)
        {
            _context.LoanRequestSignatures.RemoveRange(_context.LoanRequestSignatures.Where(s => s.LoanRequestId == entity.LoanRequestId));
            _context.LoanRequestSplitDetails.RemoveRange(_context.LoanRequestSplitDetails.Where(s => s.LoanRequestId == entity.LoanRequestId));
            _context.LoanRequests.Remove(entity);
        }

        /// <summary>
        /// A null or empty list is a no-op.
        /// </summary>
        public void AddRequestsFiles(List<RequestsFile> requestsFiles)
        {
            if (requestsFiles != null && requestsFiles.Count > 0)
                _context.Set<RequestsFile>().AddRange(requestsFiles);
        }

        /// <summary>
        /// A stored request gets its chain replaced by entity.LoanRequestSignatures; a new one saves them
        /// with the request.
        /// </summary>
        public void SaveRequestSignatures(LoanRequest entity)
        {
            // An id of 0 means the request is unsaved, so there is no key to bind the replaced
            // rows to.
            if (entity.LoanRequestId == 0)
                return;
            // The list is copied first so the loop runs over a fixed list, not the navigation
            // collection EF may fix up while rows are removed and added.
            var newSignatures = entity.LoanRequestSignatures.ToList();
            _context.LoanRequestSignatures.RemoveRange(_context.LoanRequestSignatures.Where(s => s.LoanRequestId == entity.LoanRequestId));
            foreach (var signature in newSignatures)
            {
                // Resetting the key makes each signature insert as a new row.
                signature.LoanRequestSignatureId = 0;
                signature.LoanRequestId = entity.LoanRequestId;
                _context.LoanRequestSignatures.Add(signature);
            }
        }

        /// <summary>
        /// True when a cancellation request that is not rejected points back to this request.
        /// </summary>
        public bool TrackCanceledExist(long id)
        {
            // CancelRequestNumber on a cancellation request holds the id of the request it
            // cancels.
            return _context.LoanRequests.Any(p => p.CancelRequestNumber == id && p.DepartmentApproval != Rejected);
        }

        public void SetBaseRequestCanceled(long id)
        {
            // The request is marked closed on the tracked entity and saved later. A missing id is
            // ignored silently.
            var request = _context.LoanRequests.FirstOrDefault(p => p.LoanRequestId == id);
            if (request != null)
                request.Closed = true;
        }

        public List<LoanRequest> GetEmployeeLoanRequests(int employeeId)
        {
            return _context.LoanRequests.Where(p => p.EmployeeId == employeeId).ToList();
        }

        public List<LoanRequestSplitDetail> LoanRequestSplitDetail(int loanRequestId)
        {
            return _context.LoanRequestSplitDetails.Where(p => p.LoanRequestId == loanRequestId).OrderBy(p => p.LoanRequestSplitDetailCode).ToList();
        }

        /// <summary>
        /// Open (not rejected, not closed) normal requests of the employee of one loan category, other
        /// than the given one.
        /// </summary>
        private IQueryable<LoanRequest> OpenEmployeeLoans(int employeeId, int loanCategoryCode, long? loanRequestId)
        {
            // A null loanRequestId counts all matching rows. The monthly-named counters pass the
            // literal 2 as the category, while the annual one passes LoanCategory.ByYears.
            return _context.LoanRequests.Where(p => p.EmployeeId == employeeId
                                                    && p.LoanTypeCodeNavigation.LoanCategoryCode == loanCategoryCode
                                                    && p.DepartmentApproval != Rejected
                                                    && p.Closed != true
                                                    && p.MainType == (byte)CancelRequestType.MainRequest
                                                    && (loanRequestId == null || p.LoanRequestId != loanRequestId));
        }

        /// <summary>
        /// Sum of the monthly loans of the payroll period holding requestDate. The period starts on day
        /// startPeriodTransaction (the 1st when not set) and lasts one month.
        /// </summary>
        public double GetEmployeeLoanAmountMonthlyRequestPerMonth(int employeeId, DateTime requestDate, int startPeriodTransaction, long? loanRequestId)
        {
            // The start day is clamped to 1..28 so the DateTime below exists in every month. For
            // example, 30 becomes 1, and 0 also becomes 1.
            var startDay = startPeriodTransaction < 1 || startPeriodTransaction > 28 ? 1 : startPeriodTransaction;
            var periodStart = new DateTime(requestDate.Year, requestDate.Month, startDay);
            // Example: with start day 25, a requestDate of 10 Mar gives 25 Mar, which is after it,
            // so the period becomes 25 Feb to 25 Mar with the end excluded. A requestDate of 27
            // Mar gives 25 Mar to 25 Apr.
            if (requestDate.Date < periodStart)
                periodStart = periodStart.AddMonths(-1);
            var periodEnd = periodStart.AddMonths(1);
            // The amounts are pulled into memory and summed there, so no matching rows gives 0.
            return OpenEmployeeLoans(employeeId, 2, loanRequestId)
                .Where(p => p.RequestDate >= periodStart && p.RequestDate < periodEnd)
                .Select(p => p.LoanAmount)
                .ToList()
                .Sum();
        }

        public int GetEmployeeLoanMonthlyRequestPerMonth(int employeeId, DateTime requestDate, long? loanRequestId)
        {
            // This count uses the calendar month of requestDate, not the payroll period used by
            // the amount check above.
            return OpenEmployeeLoans(employeeId, 2, loanRequestId)
                .Count(p => p.RequestDate.Year == requestDate.Year && p.RequestDate.Month == requestDate.Month);
        }

        public int GetEmployeeLoanMonthlyRequestPerYear(int employeeId, DateTime requestDate, long? loanRequestId)
        {
            return OpenEmployeeLoans(employeeId, 2, loanRequestId).Count(p => p.RequestDate.Year == requestDate.Year);
        }

        public int GetEmployeeLoanAnnualRequestPerYear(int employeeId, DateTime requestDate, long? loanRequestId)
        {
            return OpenEmployeeLoans(employeeId, (int)LoanCategory.ByYears, loanRequestId).Count(p => p.RequestDate.Year == requestDate.Year);
        }

        public int GetGuaranteeLoanAnnualCountPerYear(int guarantorCode)
        {
            // The year comes from the clock, not from a request date. Closed loans are counted
            // too, and no request is excluded.
            var year = DateTime.Now.Year;
            return _context.LoanRequests.Count(p => p.GuarantorCode == guarantorCode && p.DepartmentApproval != Rejected
                                                    && p.MainType == (byte)CancelRequestType.MainRequest && p.RequestDate.Year == year);
        }

        /// <summary>
        /// True when the employee guarantees another open loan whose instalments still run on
        /// requestDate.
        /// </summary>
        public bool EmployeeIsGuarantee(long? loanRequestId, int employeeId, DateTime requestDate)
        {
            // Rows are filtered in the query, then the end of instalments is tested in memory on
            // the projected pairs. Example: RequestDate 15 Jan with 6 instalments ends 15 Jul, so
            // a requestDate of 14 Jul gives true and 15 Jul gives false. A null or 0 count is
            // treated as 1 month.
            return _context.LoanRequests
                .Where(p => p.GuarantorCode == employeeId && p.DepartmentApproval != Rejected && p.Closed != true && p.MainType == (byte)CancelRequestType.MainRequest
                            && (loanRequestId == null || p.LoanRequestId != loanRequestId) && p.RequestDate <= requestDate)
                .Select(p => new { p.RequestDate, p.NumberOfInstallments })
                .ToList()
                .Any(p => requestDate < p.RequestDate.AddMonths(Math.Max(p.NumberOfInstallments.GetValueOrDefault(), 1)));
        }

        /// <summary>
        /// repeatLoan 1: a new loan only repeatNumber months after the last one; 2: repeatNumber years
        /// after; 3: never again. lastDate is the first date a new loan is allowed.
        /// </summary>
        public bool CheckEmployeeHaveRepeatLoan(int repeatLoan, int? repeatNumber, long? loanRequestId, int employeeId, DateTime requestDate, out DateTime? lastDate)
        {
            lastDate = null;
            // The latest main, non-rejected request of the employee is taken; closed ones count
            // too, and the given request is skipped.
            var last = _context.LoanRequests
                .Where(p => p.EmployeeId == employeeId && p.DepartmentApproval != Rejected && p.MainType == (byte)CancelRequestType.MainRequest
                            && (loanRequestId == null || p.LoanRequestId != loanRequestId))
                .OrderByDescending(p => p.RequestDate)
                .Select(p => (DateTime?)p.RequestDate)
                .FirstOrDefault();
            // With no earlier loan nothing blocks, and lastDate stays null.
            if (last == null)
                return false;
            // Rule 3 blocks whenever any earlier loan exists, and lastDate stays null.
            if (repeatLoan == 3)
                return true;
            var number = repeatNumber.GetValueOrDefault();
            // Any repeatLoan other than 2, including 1, adds months, and a null repeatNumber adds
            // nothing. Example: last loan 10 Mar, rule 1, 6 months gives 10 Sep, so a request on 1
            // Aug is blocked and one on 10 Sep is not.
            lastDate = repeatLoan == 2 ? last.Value.AddYears(number) : last.Value.AddMonths(number);
            return requestDate.Date < lastDate.Value.Date;
        }
    }
}
