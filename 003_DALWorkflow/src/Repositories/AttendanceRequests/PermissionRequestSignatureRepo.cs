/*
 * Drives and queries the permission-request signature chain. SaveSignature loads the tracked
 * request with its signatures in step order and finds the stored row matching the incoming one. It
 * then lets SignatureChain.MoveOn pick the next signer, which may set DepartmentApproval through a
 * callback. The inbox and history searches build deferred queries from a RequestSearchModel,
 * filtering by the user's signature turn, an optional employee, and an optional range on the
 * permission date rather than the request date. The remaining reads return one signature or a
 * request's full chain.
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
    public class PermissionRequestSignatureRepo : IPermissionRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public PermissionRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public int SaveSignature(PermissionRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // First throws when the request id is unknown, and the signature lookup throws when
            // the incoming signature does not belong to that request.
            var request = _context.PermissionRequests
                .Include(p => p.PermissionRequestSignatures)
                .First(p => p.PermissionRequestId == entity.PermissionRequestId);
            var signatures = request.PermissionRequestSignatures.OrderBy(p => p.StepNumber).ToList();
            var stored = signatures.First(p => p.PermissionRequestSignatureId == entity.PermissionRequestSignatureId);
            signatureId = stored.PermissionRequestSignatureId;

            // requestType is not used. The result is the UserId of the signature MoveOn returns,
            // or 0 when it returns null, while signatureId is always the stored row's id.
            var target = SignatureChain.MoveOn(signatures, stored, entity, entity.Approved, a => request.DepartmentApproval = a);
            return target?.UserId ?? 0;
        }

        public IQueryable<PermissionRequestSignature> GetPermissionRequestSignaturesByUser(RequestSearchModel search)
        {
            // Loads the request's employee, status, HR approval status, permission type and kind;
            // signatures still Waiting are excluded, so both pending and Done steps of the user
            // appear.
            var query = _context.PermissionRequestSignatures
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation)
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.WfRequestStatus)
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.HRApprovalStatus)
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.TimePermissionTypeCodeNavigation)
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.TimePermissionsKindNavigation)
                .Where(p => p.UserId == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            // Each filter applies only when its value is set.
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.PermissionRequestCodeNavigation.EmployeeId == search.SrchEmployeeId);
            // Dates are compared against PermissionsDate. The lower bound is midnight of the From
            // day and the upper bound is the exclusive midnight after the To day, so a To value at
            // any time on day D keeps permissions dated anywhere on D.
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.PermissionRequestCodeNavigation.PermissionsDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.PermissionRequestCodeNavigation.PermissionsDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Newest first by the request's AddDate; the query runs when the caller enumerates it.
            return query.OrderByDescending(p => p.PermissionRequestCodeNavigation.AddDate);
        }

        public PermissionRequestSignature GetSignatureById(long id)
        {
            // Returns null when the id is unknown; the row is tracked.
            return _context.PermissionRequestSignatures.FirstOrDefault(p => p.PermissionRequestSignatureId == id);
        }

        public IQueryable<PermissionRequest> GetRequestHistory(RequestSearchModel search)
        {
            // A request is listed once when the user has at least one Done signature on it, with
            // status, employee, track, permission type and kind loaded.
            var query = _context.PermissionRequests
                .Include(p => p.WfRequestStatus)
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.TimePermissionTypeCodeNavigation)
                .Include(p => p.TimePermissionsKindNavigation)
                .Where(p => p.PermissionRequestSignatures.Any(s => s.UserId == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeId == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.PermissionsDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.PermissionsDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Ordered by PermissionsDate, newest first.
            return query.OrderByDescending(p => p.PermissionsDate);
        }

        public List<PermissionRequestSignature> GetPermissionRequestsSignatures(long requestId)
        {
            // Returns the whole chain of one request in step order, with signer and employee data,
            // tracked; an unknown id gives an empty list.
            return _context.PermissionRequestSignatures
                .Include(p => p.PermissionRequestCodeNavigation).ThenInclude(r => r.EmployeeCodeNavigation)
                .Include(p => p.UserCodeNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Where(p => p.PermissionRequestId == requestId)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }
    }
}
