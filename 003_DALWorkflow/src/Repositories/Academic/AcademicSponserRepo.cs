using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicSponserRepo : IAcademicSponserRepo
    {
        private readonly WorkflowContext _context;

        public AcademicSponserRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The master requests that have an Academic_Sponser detail, filtered by the search.
        /// </summary>
        private IQueryable<WfMasterRequest> Search(RequestSearchModel search)
        {
            return AcademicRequestQuery.Filter(_context.WfMasterRequests.Include(m => m.AcademicSponser)
                .Where(m => m.AcademicSponser != null), search);
        }

        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return Search(search).ToPagingResult(search);
        }

        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int fundStatusCode)
        {
            return Search(search).Where(m => m.AcademicSponser.FundStatusCode == fundStatusCode).ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(m => m.AcademicSponser)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicSponser != null);
        }

        public WfMasterRequest GetDetails(int id)
        {
            return _context.WfMasterRequests.Include(m => m.AcademicSponser)
                .Include(m => m.WfMasterRequestsSignatures)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicSponser != null);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.AcademicSponser)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicSponser != null);
        }

        public void Add(Academic_Sponser entity)
        {
            _context.Academic_Sponsers.Add(entity);
        }

        /// <summary>
        /// A detail already tracked under the same key takes the new values; otherwise the given
        /// detail is attached as modified.
        /// </summary>
        public void Edit(Academic_Sponser entity)
        {
            var tracked = _context.Academic_Sponsers.Local.FirstOrDefault(e => e.MasterRequestCode == entity.MasterRequestCode);
            if (tracked == null || ReferenceEquals(tracked, entity))
            {
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            _context.Entry(tracked).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// Removes the master request with its signatures and its loaded detail.
        /// </summary>
        public void Remove(WfMasterRequest entity)
        {
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsSignatures.RemoveRange(signatures);
            if (entity.AcademicSponser != null)
            {
                _context.Academic_Sponsers.Remove(entity.AcademicSponser);
            }
            _context.WfMasterRequests.Remove(entity);
        }
    }
}
