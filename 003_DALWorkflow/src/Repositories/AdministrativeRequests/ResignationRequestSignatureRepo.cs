/*
 * Moves a resignation request's signature chain on when a signer acts, and serves history and
 * listing queries of resignation signatures for one user. SaveSignature loads the request with all
 * its signatures, sorts them by StepNumber and hands them to SignatureChain.MoveOn. The callback
 * it passes writes the approval onto the request's DepartmentApproval. The queries filter on
 * SrchUserId and the signature's Turn, plus optional employee and resignation-date bounds in which
 * the end date counts as a whole day.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ResignationRequestSignatureRepo : IResignationRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ResignationRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public int SaveSignature(ResignationRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // Tracked, so the DepartmentApproval set by the callback and any changes made to the
            // loaded signatures are stored at the next save.
            var request = _context.ResignationRequests
                .Include(p => p.ResignationRequestSignatures)
                .First(p => p.ResignationRequestCode == entity.ResignationRequestCode);
            // MoveOn receives the chain in step order.
            var signatures = request.ResignationRequestSignatures.OrderBy(p => p.StepNumber).ToList();
            // First throws when the signature does not belong to this request.
            var stored = signatures.First(p => p.ResignationRequestSignatureCode == entity.ResignationRequestSignatureCode);

            // A conditional approval (3) moves the track on like an approval.
            int approved = entity.Approved == 3 ? (int)Approved.Approved : entity.Approved;
            var target = SignatureChain.MoveOn(signatures, stored, entity, approved, a => request.DepartmentApproval = a);
            // Both outputs come from the signature MoveOn returns, and both are 0 when it returns
            // null.
            signatureId = target?.ResignationRequestSignatureCode ?? 0;
            return target?.UserCode ?? 0;
        }

        public int GetSignatureStepNumber(long signatureId)
        {
            return _context.ResignationRequestSignatures
                .Where(p => p.ResignationRequestSignatureCode == signatureId)
                .Select(p => p.StepNumber)
                .FirstOrDefault();
        }

        public ResignationRequestSignature GetSignatureById(int id)
        {
            return _context.ResignationRequestSignatures.FirstOrDefault(p => p.ResignationRequestSignatureCode == id);
        }

        public List<ResignationRequest> GetRequestHistory(RequestSearchModel search)
        {
            // Tracked requests on which the user has a signature whose Turn is Done.
            var query = _context.ResignationRequests
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.ResignationReasonCodeNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Where(p => p.ResignationRequestSignatures.Any(s => s.UserCode == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            // Each filter is added only when its field is set; with none set, every request the
            // user has signed is returned.
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeCode == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.ResignationDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.ResignationDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Newest resignation date first, all loaded at once with no paging.
            return query.OrderByDescending(p => p.ResignationDate).ToList();
        }

        public IQueryable<ResignationRequestSignature> GetResignationRequestSignaturesByUser(RequestSearchModel search)
        {
            // Signatures of the user whose Turn is anything but Waiting.
            var query = _context.ResignationRequestSignatures
                .Where(p => p.UserCode == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.ResignationRequestNavigation.EmployeeCode == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.ResignationRequestNavigation.ResignationDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.ResignationRequestNavigation.ResignationDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Returned unexecuted, so callers can page or project it. It is sorted by the
            // request's CreationDate, newest first, although the date filters use ResignationDate.
            return query.OrderByDescending(p => p.ResignationRequestNavigation.CreationDate);
        }

        public List<ResignationRequestSignature> GetResignationRequestsSignatures(int resignationRequestCode)
        {
            // Every signature of one request, tracked, with the request's employee, the status and
            // the signer's employee loaded, in step order.
            return _context.ResignationRequestSignatures
                .Include(p => p.ResignationRequestNavigation).ThenInclude(r => r.EmployeesCodeNavigation)
                .Include(p => p.WFRequestStatusNavigation)
                .Include(p => p.SecurityUserNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Where(p => p.ResignationRequestCode == resignationRequestCode)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }
    }
}
