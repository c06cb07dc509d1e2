/*
 * Gives request types whose detail row hangs off WfMasterRequest one shared set of search, load,
 * edit and remove logic, driven by the detail lambda a subclass passes to the constructor. That
 * lambda is kept in three forms: as an include path, as a compiled getter and as a "detail is not
 * null" filter. Every read starts from master requests that pass the filter, so a master request
 * of another type is never returned. Writes only stage changes on the WorkflowContext and are
 * stored when the context is saved elsewhere.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.Academic
{
    /// <summary>
    /// The academic requests: master requests that have a TDetail row (keyed by
    /// MasterRequestCode), read, searched and removed with it.
    /// </summary>
    public abstract class AcademicRequestRepo<TDetail> where TDetail : class
    {
        protected readonly WorkflowContext _context;
        private readonly Expression<Func<WfMasterRequest, TDetail>> _detail;
        private readonly Func<WfMasterRequest, TDetail> _getDetail;
        private readonly Expression<Func<WfMasterRequest, bool>> _hasDetail;

        protected AcademicRequestRepo(WorkflowContext context, Expression<Func<WfMasterRequest, TDetail>> detail)
        {
            _context = context;
            _detail = detail;
            // Compiled once here so Remove can read the detail off a loaded entity in memory,
            // without building a query each time.
            _getDetail = detail.Compile();
            // Reuses the lambda's own body and parameter, so m => m.AcademicSponser becomes m =>
            // m.AcademicSponser != null, an expression EF can translate into SQL.
            _hasDetail = Expression.Lambda<Func<WfMasterRequest, bool>>(Expression.NotEqual(detail.Body, Expression.Constant(null, typeof(TDetail))), detail.Parameters);
        }

        /// <summary>
        /// The master requests that have the detail, filtered by the search.
        /// </summary>
        private IQueryable<WfMasterRequest> Search(RequestSearchModel search)
        {
            return MasterRequestQuery.Filter(_context.WfMasterRequests.Include(_detail).Where(_hasDetail), search);
        }

        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return Search(search).ToPagingResult(search);
        }

        protected PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, Expression<Func<WfMasterRequest, bool>> ofType)
        {
            // The type filter runs after the search filter and before paging, so the total count
            // and the pages cover only matching types.
            return Search(search).Where(ofType).ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked and without signatures; null when the code is unknown or the request has no
            // detail.
            return _context.WfMasterRequests.Include(_detail).Where(_hasDetail)
                .FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetDetails(int id)
        {
            // Tracked like GetById, but also loads the request's signatures.
            return _context.WfMasterRequests.Include(_detail).Include(m => m.WfMasterRequestsSignatures).Where(_hasDetail)
                .FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            // Untracked, so changes to the returned entity are not stored unless it is attached
            // again.
            return _context.WfMasterRequests.AsNoTracking().Include(_detail).Where(_hasDetail)
                .FirstOrDefault(m => m.MasterRequestCode == id);
        }

        public void Add(TDetail entity)
        {
            _context.Set<TDetail>().Add(entity);
        }

        /// <summary>
        /// A detail already tracked under the same key takes the new values; otherwise the given
        /// detail is attached as modified.
        /// </summary>
        public void Edit(TDetail entity)
        {
            // Reads the key by reflection, which requires TDetail to have an int MasterRequestCode
            // property; otherwise the null from GetProperty or the unboxing throws.
            int key = (int)typeof(TDetail).GetProperty("MasterRequestCode").GetValue(entity);
            // Looks only at entities the context already tracks and sends no query; null when none
            // is tracked under this key.
            var tracked = _context.Set<TDetail>().Local.FindEntry(key)?.Entity;
            // A second instance with an already tracked key cannot be attached, so only a missing
            // or identical tracked entity is marked Modified directly.
            if (tracked == null || ReferenceEquals(tracked, entity))
            {
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            // Copies the new scalar values onto the tracked instance; only values that differ are
            // marked modified.
            _context.Entry(tracked).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// Removes the master request with its signatures and its loaded detail.
        /// </summary>
        public void Remove(WfMasterRequest entity)
        {
            // Signatures are queried by code, so they are removed even when the entity was loaded
            // without them.
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsSignatures.RemoveRange(signatures);
            // Reads only what is loaded: if the entity was loaded without its detail, the getter
            // gives null and no detail removal is staged here.
            var detail = _getDetail(entity);
            if (detail != null)
            {
                _context.Set<TDetail>().Remove(detail);
            }
            _context.WfMasterRequests.Remove(entity);
        }
    }
}
