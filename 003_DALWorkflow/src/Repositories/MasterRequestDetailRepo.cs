/*
 * Built from one navigation from WfMasterRequest to its detail entity, from which it derives a
 * compiled getter and a not-null filter. Every read therefore returns only requests that carry the
 * detail, with the detail loaded. Paged, tracked and untracked loads all start from Requests(),
 * and Edit marks only the detail row modified.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DAL.Workflow.Repositories.Academic;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The master requests that carry a detail row of TDetail (keyed by MasterRequestCode), read
    /// with that detail; the request itself is added, edited and removed by MasterRequestRepo.
    /// </summary>
    public class MasterRequestDetailRepo<TDetail> : IMasterRequestDetailRepo<TDetail> where TDetail : class
    {
        protected readonly WorkflowContext _context;
        /// <summary>
        /// Must be a plain navigation access, because it serves both Include and the construction
        /// of the filter below.
        /// </summary>
        private readonly Expression<Func<WfMasterRequest, TDetail>> _detail;
        private readonly Func<WfMasterRequest, TDetail> _getDetail;
        private readonly Expression<Func<WfMasterRequest, bool>> _hasDetail;

        public MasterRequestDetailRepo(WorkflowContext context, Expression<Func<WfMasterRequest, TDetail>> detail)
        {
            _context = context;
            _detail = detail;
            // Compiled once here, so Edit can read the detail from an object without recompiling
            // on each call.
            _getDetail = detail.Compile();
            // Reuses the navigation's body and parameter, so p => p.X becomes p => p.X != null.
            _hasDetail = Expression.Lambda<Func<WfMasterRequest, bool>>(Expression.NotEqual(detail.Body, Expression.Constant(null, typeof(TDetail))), detail.Parameters);
        }

        /// <summary>
        /// The requests that have the detail, with it.
        /// </summary>
        protected IQueryable<WfMasterRequest> Requests()
        {
            return _context.WfMasterRequests.Include(_detail).Where(_hasDetail);
        }

        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return MasterRequestQuery.Filter(Requests().AsNoTracking(), search).ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked, with signatures, so changes to the result are saved.
            return Requests().Include(p => p.WfMasterRequestsSignatures).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public WfMasterRequest GetDetails(int id)
        {
            return Requests().Include(p => p.WfMasterRequestsSignatures).AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return Requests().AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(WfMasterRequest entity)
        {
            var entry = _context.Entry(_getDetail(entity));
            // Sets the detail's key to the request's code before marking it Modified, so the
            // update targets that request's detail row even if the detail arrived without its key.
            // The request row itself is not marked.
            entry.Property("MasterRequestCode").CurrentValue = entity.MasterRequestCode;
            entry.State = EntityState.Modified;
        }
    }
}
