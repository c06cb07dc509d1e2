/*
 * Reads and advances the signature chain of overtime requests. SaveSignature loads the tracked
 * request with its signatures in step order and finds the stored row that matches the incoming
 * one. It then lets SignatureChain.MoveOn pick the next signer, which may set DepartmentApproval
 * through a callback. The history and inbox searches filter by the searching user's signature turn
 * and by optional employee and request-date bounds. Other lookups return a single signature, or
 * its step number, by id.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class OverTimeRequestSignatureRepo : IOverTimeRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public OverTimeRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<OverTimeRequestSignature> GetOverTimeRequestsSignatures(long id)
        {
            // The results are untracked and not sorted here; edits to these objects are not saved
            // by this context.
            return _context.OverTimeRequestSignatures.AsNoTracking()
                .Include(s => s.OverTimeRequestCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.OverTimeRequestId == id)
                .ToList();
        }

        public int SaveSignature(OverTimeRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // First throws when the request id is unknown, and the signature lookup throws when
            // the incoming signature id is not among the request's signatures.
            var request = _context.Set<OverTimeRequest>()
                .Include(p => p.WfOverTimeRequestSignatures)
                .First(p => p.OverTimeRequestId == entity.OverTimeRequestId);
            var signatures = request.WfOverTimeRequestSignatures.OrderBy(p => p.StepNumber).ToList();
            var stored = signatures.First(p => p.OverTimeRequestSignatureId == entity.OverTimeRequestSignatureId);

            // MoveOn gets the chain sorted by StepNumber, and requestType is not used. Both
            // outputs come from the signature MoveOn returns: signatureId is its id and the result
            // is its UserId, each 0 when it returns null. So signatureId need not be the incoming
            // signature's id.
            var target = SignatureChain.MoveOn(signatures, stored, entity, entity.Approved, a => request.DepartmentApproval = a);
            signatureId = target?.OverTimeRequestSignatureId ?? 0;
            return target?.UserId ?? 0;
        }

        public int GetSignatureStepNumber(long signatureId)
        {
            // Returns 0 when no signature has that id, which a caller cannot tell apart from a
            // stored step number of 0.
            return _context.Set<OverTimeRequestSignature>()
                .Where(p => p.OverTimeRequestSignatureId == signatureId)
                .Select(p => p.StepNumber)
                .FirstOrDefault();
        }

        public OverTimeRequestSignature GetSignatureById(long id)
        {
            // Returns null when the id is unknown.
            return _context.Set<OverTimeRequestSignature>().FirstOrDefault(p => p.OverTimeRequestSignatureId == id);
        }

        public List<OverTimeRequest> GetRequestHistory(RequestSearchModel search)
        {
            // Keeps requests on which the user has at least one Done signature, and loads status,
            // employee and track data.
            var query = _context.Set<OverTimeRequest>()
                .Include(p => p.WfRequestStatus)
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Where(p => p.WfOverTimeRequestSignatures.Any(s => s.UserId == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.RequestDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Unlike the inbox query, this one runs here and returns a list, newest RequestDate
            // first; the ToRequestDate bound is the exclusive midnight after the chosen day.
            return query.OrderByDescending(p => p.RequestDate).ToList();
        }

        public IQueryable<OverTimeRequestSignature> GetOverTimeRequestSignaturesByUser(RequestSearchModel search)
        {
            // The employee is loaded down to its section. Signatures still Waiting are left out,
            // so both pending and Done steps of the user appear, newest recorded request first;
            // the query runs when the caller enumerates it.
            var query = _context.Set<OverTimeRequestSignature>()
                .Include(p => p.OverTimeRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation).ThenInclude(e => e.SectionCodeNavigation)
                .Include(p => p.OverTimeRequestCodeNavigation).ThenInclude(r => r.WfRequestStatus)
                .Include(p => p.OverTimeRequestCodeNavigation).ThenInclude(r => r.OvertimeTypeCodeNavigation)
                .Where(p => p.UserId == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            // Each filter is added only when its value is set.
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.OverTimeRequestCodeNavigation.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.OverTimeRequestCodeNavigation.RequestDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.OverTimeRequestCodeNavigation.RequestDate < search.ToRequestDate.Value.Date.AddDays(1));
            return query.OrderByDescending(p => p.OverTimeRequestCodeNavigation.RecordAddDate);
        }
    }
}
