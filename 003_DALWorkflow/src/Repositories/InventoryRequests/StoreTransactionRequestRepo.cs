using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Inventory;
using DAL.Workflow.IRepositories.InventoryRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.InventoryRequests
{
    /// <summary>
    /// The store transaction requests: master requests with a WF_StoreTransactionRequest detail and
    /// its item lines. Changes are saved by the unit of work.
    /// </summary>
    public class StoreTransactionRequestRepo : IStoreTransactionRequestRepo
    {
        private readonly WorkflowContext _context;

        public StoreTransactionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        private IQueryable<WfMasterRequest> Requests()
        {
            return _context.WfMasterRequests.Include(m => m.StoreTransactionRequestNavigations).ThenInclude(s => s.StoreTransactionRequestsDetails)
                .Where(m => m.StoreTransactionRequestNavigations != null);
        }

        /// <summary>
        /// The searched store transaction requests, newest first; unset fields filter nothing.
        /// </summary>
        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.StoreTransactionRequestNavigations)
                .Where(m => m.StoreTransactionRequestNavigations != null)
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

        public StoreTransactionRequest GetStoreTransactionRequest(int masterRequestCode)
        {
            return _context.StoreTransactionRequests.Find(masterRequestCode);
        }

        public void Add(StoreTransactionRequest entity)
        {
            _context.StoreTransactionRequests.Add(entity);
        }

        /// <summary>
        /// Stores the changed request and replaces its item lines with the given ones; whether it
        /// is closed stays as stored.
        /// </summary>
        public void Edit(StoreTransactionRequest entity)
        {
            // The new lines get new keys, so they never clash with the stored lines removed here.
            var details = entity.StoreTransactionRequestsDetails.ToList();
            foreach (var detail in details)
            {
                detail.StoreTransactionRequestsDetailCode = 0;
                detail.MasterRequestCode = entity.MasterRequestCode;
            }
            _context.StoreTransactionRequestsDetails.RemoveRange(_context.StoreTransactionRequestsDetails.Where(d => d.MasterRequestCode == entity.MasterRequestCode));
            var entry = _context.Entry(entity);
            entry.State = EntityState.Modified;
            entry.Property(s => s.IsClosed).IsModified = false;
            _context.StoreTransactionRequestsDetails.AddRange(details);
        }

        /// <summary>
        /// Removes the request's store transaction with its item lines.
        /// </summary>
        public void Remove(StoreTransactionRequest entity)
        {
            _context.StoreTransactionRequestsDetails.RemoveRange(_context.StoreTransactionRequestsDetails.Where(d => d.MasterRequestCode == entity.MasterRequestCode));
            _context.StoreTransactionRequests.Remove(entity);
        }

        /// <summary>
        /// Takes the issued quantity of each given line of the request.
        /// </summary>
        public void UpdateIssuedQuantities(int masterRequestCode, List<StoreTransactionRequestsDetail> details)
        {
            var stored = _context.StoreTransactionRequestsDetails.Where(d => d.MasterRequestCode == masterRequestCode).ToList();
            foreach (var detail in details)
            {
                var line = stored.FirstOrDefault(d => d.StoreTransactionRequestsDetailCode == detail.StoreTransactionRequestsDetailCode);
                if (line != null)
                {
                    line.IssuedQuantity = detail.IssuedQuantity;
                }
            }
        }
    }
}
