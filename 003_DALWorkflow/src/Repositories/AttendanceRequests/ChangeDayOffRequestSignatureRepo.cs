/*
 * Lists a user's change-day-off history, finds signatures and step numbers, and records one
 * signature. SaveSignature loads the request with every signature and passes them to
 * SignatureChain.MoveOn, which also receives a callback that writes the request's
 * DepartmentApproval. Changes are tracked but not saved here.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class ChangeDayOffRequestSignatureRepo : IChangeDayOffRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ChangeDayOffRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Keeps requests where this user has a signature whose Turn is Done. Optional filters
        /// narrow by employee and by a request-date range, and the newest requests come first.
        /// </summary>
        public IQueryable<WF_ChangeDayoffRequest> GetRequestHistory(RequestSearchModel search)
        {
            var query = _context.ChangeDayoffRequests
                .Include(p => p.WF_RequestStatus)
                .Where(p => p.ChangeDayoffRequestSignatureCodeNavigation.Any(s => s.UserId == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.RequestDate >= search.FromRequestDate.Value.Date);
            // The upper bound is midnight after ToRequestDate, so the whole end day is included.
            // For example, a ToRequestDate on day 10 at 15:00 keeps requests dated up to just
            // before day 11.
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            return query.OrderByDescending(p => p.RequestDate);
        }

        /// <summary>
        /// Returns this user's signatures on any request, except those whose Turn is still Waiting.
        /// Results are ordered by when the request was added, newest first, with the request's
        /// employee and status loaded.
        /// </summary>
        public IQueryable<WF_ChangeDayoffRequestSignature> GetChangeDayoffRequestSignatureByUser(RequestSearchModel search)
        {
            var query = _context.ChangeDayoffRequestSignatures
                .Include(p => p.WF_ChangeDayoffRequest).ThenInclude(r => r.Employees)
                .Include(p => p.WF_ChangeDayoffRequest).ThenInclude(r => r.WF_RequestStatus)
                .Where(p => p.UserId == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.WF_ChangeDayoffRequest.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.WF_ChangeDayoffRequest.RequestDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.WF_ChangeDayoffRequest.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            return query.OrderByDescending(p => p.WF_ChangeDayoffRequest.RecordAddDate);
        }

        public WF_ChangeDayoffRequestSignature GetSignatureById(long id)
        {
            return _context.ChangeDayoffRequestSignatures.FirstOrDefault(p => p.ChangeDayoffRequestSignatureId == id);
        }

        public int SaveSignature(WF_ChangeDayoffRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // First throws InvalidOperationException when the request id does not exist, and the
            // loaded request stays tracked so the DepartmentApproval callback is saved with it.
            var request = _context.ChangeDayoffRequests
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .First(p => p.ChangeDayoffRequestId == entity.ChangeDayoffRequestId);
            // The signatures are handed over sorted by StepNumber. stored is the tracked row
            // matching the submitted signature's id; like the request lookup, First throws when
            // that id is missing.
            var signatures = request.ChangeDayoffRequestSignatureCodeNavigation.OrderBy(p => p.StepNumber).ToList();
            var stored = signatures.First(p => p.ChangeDayoffRequestSignatureId == entity.ChangeDayoffRequestSignatureId);
            signatureId = stored.ChangeDayoffRequestSignatureId;

            var target = SignatureChain.MoveOn(signatures, stored, entity, entity.Approved, a => request.DepartmentApproval = a);
            // Returns the UserId of the signature that MoveOn returns, or 0 when it returns null.
            return target?.UserId ?? 0;
        }

        public int GetSignatureStepNumber(long signatureId)
        {
            // Returns 0 when no signature has this id.
            return _context.ChangeDayoffRequestSignatures.Where(p => p.ChangeDayoffRequestSignatureId == signatureId)
                .Select(p => p.StepNumber).FirstOrDefault();
        }

        /// <summary>
        /// Returns the request's full signature chain in step order, with the request's employee,
        /// each signer's user and employee, and the status loaded.
        /// </summary>
        public List<WF_ChangeDayoffRequestSignature> GetChangeDayoffRequestSignature(long requestId)
        {
            return _context.ChangeDayoffRequestSignatures
                .Include(p => p.WF_ChangeDayoffRequest).ThenInclude(r => r.Employees)
                .Include(p => p.SecurityUser).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WF_RequestStatus)
                .Where(p => p.ChangeDayoffRequestId == requestId)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }
    }
}
