/*
 * Drives and queries the fingerprint-request signature chain. SaveSignature loads the tracked
 * request with its signatures and orders them by StepNumber. It then finds the stored row matching
 * the incoming one and lets SignatureChain.MoveOn pick the next signer, which may set the
 * request's DepartmentApproval through a callback. The search methods build deferred queries from
 * a RequestSearchModel: an inbox of signatures assigned to a user whose turn is no longer Waiting,
 * and a history of requests the user has already signed. Optional employee and date filters are
 * applied only when set.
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
    public class FingerPrintRequestSignatureRepo : IFingerPrintRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public FingerPrintRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public int SaveSignature(FingerPrintRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // First throws InvalidOperationException when the request id is unknown; the request
            // is tracked, so the callback's change to DepartmentApproval is saved with the
            // context.
            var request = _context.FingerPrintRequests
                .Include(p => p.FingerPrintRequestSignature)
                .First(p => p.FingerPrintRequestId == entity.FingerPrintRequestId);
            // Sorting by StepNumber hands MoveOn the chain lowest step first.
            var signatures = request.FingerPrintRequestSignature.OrderBy(p => p.StepNumber).ToList();
            // Throws when the incoming id is not one of this request's signatures; signatureId
            // then reports the stored row's id.
            var stored = signatures.First(p => p.FingerPrintRequestSignatureId == entity.FingerPrintRequestSignatureId);
            signatureId = stored.FingerPrintRequestSignatureId;

            // requestType is not used here. The result is the UserId of the signature MoveOn
            // returns, or 0 when it returns null.
            var target = SignatureChain.MoveOn(signatures, stored, entity, entity.Approved, a => request.DepartmentApproval = a);
            return target?.UserId ?? 0;
        }

        public IQueryable<FingerPrintRequestSignature> GetFingerPrintRequestSignatureByUser(RequestSearchModel search)
        {
            // Loads the request with its employee, status and fingerprint type; any Turn other
            // than Waiting, Done included, is kept, so the list covers both pending and signed
            // steps for the user.
            var query = _context.FingerPrintRequestSignatures
                .Include(p => p.FingerPrintRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation)
                .Include(p => p.FingerPrintRequestCodeNavigation).ThenInclude(r => r.WfRequestStatus)
                .Include(p => p.FingerPrintRequestCodeNavigation).ThenInclude(r => r.FingerPrintTypeCodeNavigation)
                .Where(p => p.UserId == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            // Each filter is added only when its value is set; with none set, every non-waiting
            // signature of the user is returned.
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.FingerPrintRequestCodeNavigation.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.FingerPrintRequestCodeNavigation.RequestDate >= search.FromRequestDate.Value.Date);
            // The upper bound is the exclusive midnight after the chosen day, so a ToRequestDate
            // anywhere on day D keeps requests made at any time on D; the lower bound likewise
            // starts at midnight of its own day.
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.FingerPrintRequestCodeNavigation.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Newest requests come first by the time they were recorded; the query runs only when
            // the caller enumerates it.
            return query.OrderByDescending(p => p.FingerPrintRequestCodeNavigation.RecordAddDate);
        }

        public FingerPrintRequestSignature GetSignatureById(long id)
        {
            // Returns null when the id is unknown; the row is tracked.
            return _context.FingerPrintRequestSignatures.FirstOrDefault(p => p.FingerPrintRequestSignatureId == id);
        }

        public IQueryable<FingerPrintRequest> GetRequestHistory(RequestSearchModel search)
        {
            // A request appears once when the user has at least one Done signature on it, whatever
            // the turns of its other signatures.
            var query = _context.FingerPrintRequests
                .Include(p => p.WfRequestStatus)
                .Include(p => p.TrackCodeNavigation)
                .Where(p => p.FingerPrintRequestSignature.Any(s => s.UserId == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.RequestDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Ordered by RequestDate, newest first, whereas the inbox orders by record time.
            return query.OrderByDescending(p => p.RequestDate);
        }

        public List<FingerPrintRequestSignature> GetFingerPrintRequestSignature(long requestId)
        {
            // Returns all signatures of one request in step order, with signer and employee data
            // loaded and tracked.
            return _context.FingerPrintRequestSignatures
                .Include(p => p.FingerPrintRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation)
                .Include(p => p.UserCodeNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Where(p => p.FingerPrintRequestId == requestId)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }
    }
}
