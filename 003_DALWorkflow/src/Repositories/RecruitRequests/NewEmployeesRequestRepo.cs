/*
 * Manages new employees requests, the cleanup of their signatures, and their employment status
 * history on a WorkflowContext. It also counts actual and requested headcount for a location,
 * section and position. GetById gives the tracked request with signatures that Remove relies on,
 * while the listing and history reads are detached. Add, Remove and AddEmploymentStatusHistory
 * only stage changes.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewEmployeesRequestRepo : INewEmployeesRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewEmployeesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public NewEmployeesRequest GetById(long id)
        {
            return _context.NewEmployeesRequests.Include(p => p.NewEmployeesRequestSignatures)
                .FirstOrDefault(p => p.NewEmployeesRequestCode == id);
        }

        /// <summary>
        /// The result is detached and has no signatures, so it is not suitable for Remove.
        /// </summary>
        public NewEmployeesRequest GetWithOutSigById(long id)
        {
            return _context.NewEmployeesRequests.AsNoTracking().FirstOrDefault(p => p.NewEmployeesRequestCode == id);
        }

        /// <summary>
        /// Each filter is paired with its HasValue test. Both CreationDate bounds are inclusive and
        /// are compared as given, time included.
        /// </summary>
        public IQueryable<NewEmployeesRequest> GetAll(RequestSearchModel search)
        {
            return _context.NewEmployeesRequests.AsNoTracking().Include(p => p.DepartmentApprovalNavigation)
                .WhereIf(search.SrchUserId.HasValue, p => p.CreatedBy == search.SrchUserId)
                .WhereIf(search.SrchEmploymentStatus.HasValue, p => p.EmploymentStatusCode == search.SrchEmploymentStatus)
                .WhereIf(search.FromRequestDate.HasValue, p => p.CreationDate >= search.FromRequestDate)
                .WhereIf(search.ToRequestDate.HasValue, p => p.CreationDate <= search.ToRequestDate)
                .OrderByDescending(p => p.NewEmployeesRequestCode);
        }

        public void Add(NewEmployeesRequest entity)
        {
            _context.NewEmployeesRequests.Add(entity);
        }

        /// <summary>
        /// Removes the request with its loaded signatures and its status history.
        /// </summary>
        public void Remove(NewEmployeesRequest entity)
        {
            _context.NewEmployeesRequestSignatures.RemoveRange(entity.NewEmployeesRequestSignatures);
            // The history query runs when RemoveRange enumerates it, which loads those rows so
            // they can be marked deleted along with the request.
            _context.NewEmployeesRequestEmploymentStatusHistories.RemoveRange(
                _context.NewEmployeesRequestEmploymentStatusHistories.Where(p => p.NewEmployeesRequestCode == entity.NewEmployeesRequestCode));
            _context.NewEmployeesRequests.Remove(entity);
        }

        public void AddEmploymentStatusHistory(NewEmployeesRequestEmploymentStatusHistory entity)
        {
            _context.NewEmployeesRequestEmploymentStatusHistories.Add(entity);
        }

        public List<NewEmployeesRequestEmploymentStatusHistory> GetEmploymentStatusHistory(long id)
        {
            return _context.NewEmployeesRequestEmploymentStatusHistories.AsNoTracking()
                .Where(p => p.NewEmployeesRequestCode == id)
                .OrderByDescending(p => p.NewEmployeesRequestEmploymentStatusHistoryCode).ToList();
        }

        /// <summary>
        /// All four values must match exactly, so isActive false counts only inactive employees.
        /// </summary>
        public int CountEmployees(byte locationCode, string sectionCode, string positionCode, bool isActive)
        {
            return _context.Employees.Count(p => p.LocationCode == locationCode && p.SectionCode == sectionCode
                && p.PositionCode == positionCode && p.IsActive == isActive);
        }

        public int CountRequestedEmployees(byte locationCode, string sectionCode, string positionCode)
        {
            // Counts headcount, not requests: only main requests that are not canceled and not
            // refused add their EmployeesCount.
            return _context.NewEmployeesRequests.Where(p => p.LocationCode == locationCode && p.SectionCode == sectionCode
                    && p.PositionCode == positionCode && p.MainType == (byte)CancelRequestType.MainRequest && !p.Canceled && p.DepartmentApproval != (byte)Approved.Refused)
                .Sum(p => (int?)p.EmployeesCount) ?? 0;
        }
    }
}
