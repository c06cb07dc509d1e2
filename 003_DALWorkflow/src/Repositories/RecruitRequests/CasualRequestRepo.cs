/*
 * Loads, lists, adds and removes casual requests on a WorkflowContext. GetById returns a tracked
 * request with its signatures, track and creator, which is the shape Remove needs.
 * GetWithOutSigById and GetAll return detached data. Add and Remove only stage changes for a later
 * save.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class CasualRequestRepo : ICasualRequestRepo
    {
        private readonly WorkflowContext _context;

        public CasualRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WF_CasualRequest GetById(int id)
        {
            return _context.WF_CasualRequests
                .Include(p => p.WF_CasualRequestSignature)
                .Include(p => p.WF_Track)
                .Include(p => p.CreatorUser)
                .FirstOrDefault(p => p.CasualRequestCode == id);
        }

        /// <summary>
        /// The result is detached and has no related rows loaded, so pass GetById's result to
        /// Remove instead.
        /// </summary>
        public WF_CasualRequest GetWithOutSigById(int id)
        {
            return _context.WF_CasualRequests.AsNoTracking().FirstOrDefault(p => p.CasualRequestCode == id);
        }

        /// <summary>
        /// Each filter is paired with its HasValue test. Both date bounds compare EventDateFrom
        /// inclusively, and the query runs only when it is enumerated.
        /// </summary>
        public IQueryable<WF_CasualRequest> GetAll(RequestSearchModel search)
        {
            return _context.WF_CasualRequests.AsNoTracking()
                .WhereIf(search.SrchUserId.HasValue, p => p.CreatedBy == search.SrchUserId)
                .WhereIf(search.FromRequestDate.HasValue, p => p.EventDateFrom >= search.FromRequestDate)
                .WhereIf(search.ToRequestDate.HasValue, p => p.EventDateFrom <= search.ToRequestDate)
                .OrderByDescending(p => p.CasualRequestCode);
        }

        public void Add(WF_CasualRequest entity)
        {
            _context.WF_CasualRequests.Add(entity);
        }

        /// <summary>
        /// Removes the request with its loaded signatures.
        /// </summary>
        public void Remove(WF_CasualRequest entity)
        {
            // Signatures are marked for deletion first, in the same unit of work; only the
            // signatures loaded on the entity are removed.
            _context.WF_CasualRequestSignatures.RemoveRange(entity.WF_CasualRequestSignature);
            _context.WF_CasualRequests.Remove(entity);
        }
    }
}
