/*
 * Reads consolidated purchases requests, which are master requests whose
 * ConslidatedPurchasesRequestNavigations detail groups purchases requests through their
 * ConslidatedPurchasesRequestCode. Every read starts from master requests that have this detail.
 * The private Requests query also loads the grouped purchases requests and their lines. Add, Edit
 * and Remove stage the detail row. SetPurchasesRequests and Remove rewrite the link held on
 * purchases requests. UpdateHasPurchasesOrder is the only place that sets the purchases order
 * flag, because Edit leaves that flag out.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.PurchasesRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// The consolidated purchases requests: master requests with a WF_ConslidatedPurchasesRequest
    /// detail that gathers purchases requests. Changes are saved by the unit of work.
    /// </summary>
    public class ConslidatedPurchasesRequestRepo : IConslidatedPurchasesRequestRepo
    {
        private readonly WorkflowContext _context;

        public ConslidatedPurchasesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Tracked query that loads the detail, its purchases requests and their detail lines. The
        /// methods below add signatures or drop tracking as needed.
        /// </summary>
        private IQueryable<WfMasterRequest> Requests()
        {
            return _context.WfMasterRequests.Include(m => m.ConslidatedPurchasesRequestNavigations)
                .ThenInclude(c => c.PurchasesRequests).ThenInclude(p => p.PurchasesRequestDetails)
                .Where(m => m.ConslidatedPurchasesRequestNavigations != null);
        }

        /// <summary>
        /// The searched consolidated purchases requests, newest first; unset fields filter nothing.
        /// </summary>
        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            // Dates are cut to midnight and the end date counts as a whole day: a SrchToDate of 5
            // March 14:00 keeps requests before 6 March 00:00. Only the detail is loaded, without
            // its purchases requests.
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.ConslidatedPurchasesRequestNavigations)
                .Where(m => m.ConslidatedPurchasesRequestNavigations != null)
                .WhereIf(search.SrchEmployeeCode.HasValue, m => m.EmployeeCode == search.SrchEmployeeCode)
                .WhereIf(search.SrchRequestStatus.HasValue, m => m.RequestStatusId == search.SrchRequestStatus)
                .WhereIf(search.SrchFromDate.HasValue, m => m.RequestDate >= search.SrchFromDate.Value.Date)
                .WhereIf(search.SrchToDate.HasValue, m => m.RequestDate < search.SrchToDate.Value.Date.AddDays(1))
                .OrderByDescending(m => m.MasterRequestCode)
                .ToPagingResult(search);
        }

        /// <summary>
        /// The live consolidated purchases requests with no purchases order yet, with the given one
        /// (when one is given), oldest first.
        /// </summary>
        public List<WfMasterRequest> GetConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            // With code 12 given, request 12 is listed even when it already has a purchases order.
            // With null given, only requests without one are listed. Canceled requests are always
            // left out.
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.ConslidatedPurchasesRequestNavigations)
                .Where(m => m.ConslidatedPurchasesRequestNavigations != null && !m.Canceled
                    && (!m.ConslidatedPurchasesRequestNavigations.HasPurchasesOrder || (conslidatedPurchasesRequestCode != null && m.MasterRequestCode == conslidatedPurchasesRequestCode)))
                .OrderBy(m => m.MasterRequestCode)
                .ToList();
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked and with signatures, so changes to the result are stored at the next save.
            return Requests().Include(m => m.WfMasterRequestsSignatures).FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetDetails(int id)
        {
            // Same shape as GetById, but untracked.
            return Requests().Include(m => m.WfMasterRequestsSignatures).AsNoTracking().FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return Requests().AsNoTracking().FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public bool GetHasPurchasesOrder(int conslidatedPurchasesRequestCode)
        {
            // False both when the flag is unset and when no detail with that code exists.
            return _context.ConslidatedPurchasesRequests.Any(c => c.MasterRequestCode == conslidatedPurchasesRequestCode && c.HasPurchasesOrder);
        }

        public void Add(ConslidatedPurchasesRequest entity)
        {
            _context.ConslidatedPurchasesRequests.Add(entity);
        }

        /// <summary>
        /// Stores the changed subject; the purchases order flag stays as stored.
        /// </summary>
        public void Edit(ConslidatedPurchasesRequest entity)
        {
            var entry = _context.Entry(entity);
            // Marking the entry Modified would write every column, so the next line takes
            // HasPurchasesOrder out of the update.
            entry.State = EntityState.Modified;
            entry.Property(c => c.HasPurchasesOrder).IsModified = false;
        }

        /// <summary>
        /// Frees the purchases requests it holds and removes it.
        /// </summary>
        public void Remove(ConslidatedPurchasesRequest entity)
        {
            // Queried from the database, so purchases requests not loaded on the entity are
            // unlinked too. They are kept as unlinked purchases requests, not removed.
            foreach (var purchasesRequest in _context.PurchasesRequests.Where(p => p.ConslidatedPurchasesRequestCode == entity.MasterRequestCode).ToList())
            {
                purchasesRequest.ConslidatedPurchasesRequestCode = null;
            }
            _context.ConslidatedPurchasesRequests.Remove(entity);
        }

        /// <summary>
        /// The given purchases requests join the consolidated request; those it held before and
        /// that are no longer given are freed.
        /// </summary>
        public void SetPurchasesRequests(ConslidatedPurchasesRequest entity, List<int> purchasesRequestCodes)
        {
            int code = entity.MasterRequestCode;
            // A new entity still has code 0, so for it only the given codes are loaded. Example:
            // it holds {4,5} and {5,6} is given; 4, 5 and 6 are loaded, 5 and 6 join, and 4 is
            // freed.
            var purchasesRequests = _context.PurchasesRequests
                .Where(p => (code != 0 && p.ConslidatedPurchasesRequestCode == code) || purchasesRequestCodes.Contains(p.MasterRequestCode)).ToList();
            foreach (var purchasesRequest in purchasesRequests)
            {
                if (purchasesRequestCodes.Contains(purchasesRequest.MasterRequestCode))
                {
                    // Setting the navigation rather than the code lets EF fill in the key at save,
                    // even when the consolidated request is new and its code is not yet generated.
                    purchasesRequest.ConslidatedPurchasesRequest = entity;
                }
                else
                {
                    // Both the navigation and the key are cleared, so neither a leftover reference
                    // nor the old code links the request again.
                    purchasesRequest.ConslidatedPurchasesRequest = null;
                    purchasesRequest.ConslidatedPurchasesRequestCode = null;
                }
            }
        }

        public void UpdateHasPurchasesOrder(int id, bool hasPurchasesOrder)
        {
            // Find checks tracked entities before it queries; an unknown id changes nothing.
            var entity = _context.ConslidatedPurchasesRequests.Find(id);
            if (entity != null)
            {
                entity.HasPurchasesOrder = hasPurchasesOrder;
            }
        }
    }
}
