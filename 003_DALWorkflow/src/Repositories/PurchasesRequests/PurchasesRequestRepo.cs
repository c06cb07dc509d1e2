using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.PurchasesRequests;
using DAL.Workflow.IRepositories.PurchasesRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.PurchasesRequests
{
    /// <summary>
    /// The purchases requests: master requests with a WF_PurchasesRequest detail and its item
    /// lines. Changes are saved by the unit of work.
    /// </summary>
    public class PurchasesRequestRepo : IPurchasesRequestRepo
    {
        private readonly WorkflowContext _context;

        public PurchasesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        private IQueryable<WfMasterRequest> Requests()
        {
            return _context.WfMasterRequests.Include(m => m.PurchasesRequestNavigations).ThenInclude(p => p.PurchasesRequestDetails)
                .Where(m => m.PurchasesRequestNavigations != null);
        }

        /// <summary>
        /// The searched purchases requests, newest first; unset fields filter nothing.
        /// </summary>
        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.PurchasesRequestNavigations)
                .Where(m => m.PurchasesRequestNavigations != null)
                .WhereIf(search.SrchEmployeeCode.HasValue, m => m.EmployeeCode == search.SrchEmployeeCode)
                .WhereIf(search.SrchRequestStatus.HasValue, m => m.RequestStatusId == search.SrchRequestStatus)
                .WhereIf(search.SrchFromDate.HasValue, m => m.RequestDate >= search.SrchFromDate.Value.Date)
                .WhereIf(search.SrchToDate.HasValue, m => m.RequestDate < search.SrchToDate.Value.Date.AddDays(1))
                .OrderByDescending(m => m.MasterRequestCode)
                .ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            return Requests().Include(m => m.WfMasterRequestsSignatures).FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetDetails(int id)
        {
            return Requests().Include(m => m.WfMasterRequestsSignatures).AsNoTracking().FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return Requests().AsNoTracking().FirstOrDefault(m => m.MasterRequestCode == id);
        }

        /// <summary>
        /// The live purchases requests that no consolidated purchases request holds yet, with those
        /// of the given consolidated request (when one is given), oldest first.
        /// </summary>
        public List<PurchasesRequest> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            return _context.PurchasesRequests.AsNoTracking().Include(p => p.PurchasesRequestDetails)
                .Where(p => !p.MasterRequest.Canceled
                    && (p.ConslidatedPurchasesRequestCode == null || (conslidatedPurchasesRequestCode != null && p.ConslidatedPurchasesRequestCode == conslidatedPurchasesRequestCode)))
                .OrderBy(p => p.MasterRequestCode)
                .ToList();
        }

        public List<PurchasesRequestDetail> GetPurchasesRequestsDetails(List<int> purchasesRequestCodes)
        {
            return _context.PurchasesRequestDetails.AsNoTracking().Where(d => purchasesRequestCodes.Contains(d.MasterRequestCode)).ToList();
        }

        public void Add(PurchasesRequest entity)
        {
            _context.PurchasesRequests.Add(entity);
        }

        /// <summary>
        /// Stores the changed purchases request and replaces its item lines with the given ones.
        /// The consolidated request that holds it stays as stored.
        /// </summary>
        public void Edit(PurchasesRequest entity)
        {
            // The new lines get new keys, so they never clash with the stored lines removed here.
            var details = entity.PurchasesRequestDetails.ToList();
            foreach (var detail in details)
            {
                detail.PurchasesRequestDetailCode = 0;
                detail.MasterRequestCode = entity.MasterRequestCode;
            }
            _context.PurchasesRequestDetails.RemoveRange(_context.PurchasesRequestDetails.Where(d => d.MasterRequestCode == entity.MasterRequestCode));
            var entry = _context.Entry(entity);
            entry.State = EntityState.Modified;
            entry.Property(p => p.ConslidatedPurchasesRequestCode).IsModified = false;
            _context.PurchasesRequestDetails.AddRange(details);
        }

        /// <summary>
        /// Removes the purchases request with its item lines.
        /// </summary>
        public void Remove(PurchasesRequest entity)
        {
            _context.PurchasesRequestDetails.RemoveRange(_context.PurchasesRequestDetails.Where(d => d.MasterRequestCode == entity.MasterRequestCode));
            _context.PurchasesRequests.Remove(entity);
        }
    }
}
