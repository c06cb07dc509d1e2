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
    public class AcademicAwardRepo : IAcademicAwardRepo
    {
        private readonly WorkflowContext _context;

        public AcademicAwardRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The master requests that have an Academic_Award detail, filtered by the search.
        /// </summary>
        private IQueryable<WfMasterRequest> Search(RequestSearchModel search)
        {
            return AcademicRequestQuery.Filter(_context.WfMasterRequests.Include(m => m.AcademicAward)
                .Where(m => m.AcademicAward != null), search);
        }

        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return Search(search).ToPagingResult(search);
        }

        public PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int awardType)
        {
            return Search(search).Where(m => m.AcademicAward.AwardTypeCode == awardType).ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(m => m.AcademicAward)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicAward != null);
        }

        public WfMasterRequest GetDetails(int id)
        {
            return _context.WfMasterRequests.Include(m => m.AcademicAward)
                .Include(m => m.WfMasterRequestsSignatures)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicAward != null);
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return _context.WfMasterRequests.AsNoTracking().Include(m => m.AcademicAward)
                .FirstOrDefault(m => m.MasterRequestCode == id && m.AcademicAward != null);
        }

        public void Add(Academic_Award entity)
        {
            _context.Academic_Awards.Add(entity);
        }

        /// <summary>
        /// A detail already tracked under the same key takes the new values; otherwise the given
        /// detail is attached as modified.
        /// </summary>
        public void Edit(Academic_Award entity)
        {
            var tracked = _context.Academic_Awards.Local.FirstOrDefault(e => e.MasterRequestCode == entity.MasterRequestCode);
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
            if (entity.AcademicAward != null)
            {
                _context.Academic_Awards.Remove(entity.AcademicAward);
            }
            _context.WfMasterRequests.Remove(entity);
        }
    }
}
