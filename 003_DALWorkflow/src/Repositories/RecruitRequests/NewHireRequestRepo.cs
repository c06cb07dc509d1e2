/*
 * Reads, filters, inserts and deletes new-hire requests through the shared WorkflowContext, and
 * only stages each change for the context's later SaveChanges. GetById loads a tracked request
 * with its six child collections, and Remove relies on those collections to stage the request and
 * its dependents together. GetWithOutSigById and GetAll return untracked rows, and
 * CheckNewHireRequestHaveAnyApproval queries only the signature table.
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
    public class NewHireRequestRepo : INewHireRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewHireRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The result is tracked, so edits to it are saved with the context. It is null when no
        /// request has that code, and it is the load Remove expects.
        /// </summary>
        public WF_NewHireRequest GetById(int id)
        {
            return _context.WF_NewHireRequests
                .Include(p => p.NewHireRequestSignatures)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.NewHireRequestFiles)
                .Include(p => p.NewHireRequestConditions)
                .Include(p => p.WF_Keepings)
                .FirstOrDefault(p => p.NewHireRequestCode == id);
        }

        /// <summary>
        /// True once any signer has approved or refused the request.
        /// </summary>
        public bool CheckNewHireRequestHaveAnyApproval(int newHireRequestCode)
        {
            // Pending signatures, neither approved nor refused, do not count, and the check runs
            // as a single EXISTS query.
            return _context.WF_NewHireRequestSignatures.Any(p => p.NewHireRequestCode == newHireRequestCode && (p.Approved == (byte)Approved.Approved || p.Approved == (byte)Approved.Refused));
        }

        public WF_NewHireRequest GetWithOutSigById(int id)
        {
            // There are no includes and no tracking, so the collections stay empty and changes to
            // the returned object are not saved unless it is attached again.
            return _context.WF_NewHireRequests.AsNoTracking().FirstOrDefault(p => p.NewHireRequestCode == id);
        }

        public IQueryable<WF_NewHireRequest> GetAll(RequestSearchModel search)
        {
            // Each filter goes to WhereIf with its search field's HasValue as the condition. The
            // date bounds are inclusive, and the query is left unexecuted for the caller.
            return _context.WF_NewHireRequests.AsNoTracking()
                .WhereIf(search.SrchUserId.HasValue, p => p.CreatedBy == search.SrchUserId)
                .WhereIf(search.SrchEmployeeCode.HasValue, p => p.EmployeeCode == search.SrchEmployeeCode)
                .WhereIf(search.FromRequestDate.HasValue, p => p.CreationDate >= search.FromRequestDate)
                .WhereIf(search.ToRequestDate.HasValue, p => p.CreationDate <= search.ToRequestDate)
                .OrderByDescending(p => p.NewHireRequestCode);
        }

        public void Add(WF_NewHireRequest entity)
        {
            _context.WF_NewHireRequests.Add(entity);
        }

        /// <summary>
        /// Removes the request with its loaded signatures, files, conditions and keepings.
        /// </summary>
        public void Remove(WF_NewHireRequest entity)
        {
            // Only the collections loaded on the entity are staged, so pass one from GetById. EF
            // Core orders the deletes by their foreign keys at save time.
            _context.WF_NewHireRequestSignatures.RemoveRange(entity.NewHireRequestSignatures);
            _context.RemoveRange(entity.NewHireRequestFiles);
            _context.RemoveRange(entity.NewHireRequestConditions);
            _context.RemoveRange(entity.WF_Keepings);
            _context.WF_NewHireRequests.Remove(entity);
        }
    }
}
