/*
 * Advances and lists the signing chain of penalty requests. SaveSignature loads the tracked
 * request with its chain ordered by step and hands the stored row to SignatureChain.MoveOn with a
 * setter for DepartmentApproval. It then reports the next signer and that signer's step.
 * GetRequestHistory and GetPenaltyRequestSignatureByUser give a signer's past and current work,
 * filtered by employee and by an inclusive penalty-date range. GetPenaltyRequestSignature lists a
 * whole chain for display.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PenaltyRequestSignaturesRepo : IPenaltyRequestSignaturesRepo
    {
        private readonly WorkflowContext _context;

        public PenaltyRequestSignaturesRepo(WorkflowContext context)
        {
            _context = context;
        }

        public int SaveSignature(PenaltyRequestSignature entity, RequestType requestType, out long signatureId)
        {
            // First throws when the request or its stored signature is missing.
            var request = _context.PenaltyRequests
                .Include(p => p.WFPenaltyRequestSignature)
                .First(p => p.PenaltyRequestCode == entity.PenaltyRequestCode);
            // The chain is sorted by StepNumber before MoveOn, whereas the loan and air-ticket
            // versions pass it in navigation order.
            var signatures = request.WFPenaltyRequestSignature.OrderBy(p => p.StepNumber).ToList();
            var stored = signatures.First(p => p.PenaltyRequestSignatureCode == entity.PenaltyRequestSignatureCode);

            var target = SignatureChain.MoveOn(signatures, stored, entity, entity.Approved, a => request.DepartmentApproval = a);
            // Unlike the other signature repositories, signatureId here is the returned target's
            // code, and both outputs are 0 when MoveOn returns null.
            signatureId = target?.PenaltyRequestSignatureCode ?? 0;
            return target?.UserCode ?? 0;
        }

        public int GetSignatureStepNumber(long signatureId)
        {
            // Gives 0 when no row has this id.
            return _context.PenaltyRequestSignatures
                .Where(p => p.PenaltyRequestSignatureCode == signatureId)
                .Select(p => p.StepNumber)
                .FirstOrDefault();
        }

        public PenaltyRequestSignature GetSignatureById(int id)
        {
            return _context.PenaltyRequestSignatures.FirstOrDefault(p => p.PenaltyRequestSignatureCode == id);
        }

        public List<PenaltyRequest> GetRequestHistory(RequestSearchModel search)
        {
            // Only requests with a step by SrchUserId whose Turn is Done are returned, and this
            // user filter is applied always.
            var query = _context.PenaltyRequests
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.PenaltiesListNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Where(p => p.WFPenaltyRequestSignature.Any(s => s.UserCode == search.SrchUserId && s.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.EmployeeCode == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.PenaltyDate >= search.FromRequestDate.Value.Date);
            // The end date is made inclusive of its whole day. Example: ToRequestDate 3 May 14:00
            // becomes < 4 May 00:00.
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.PenaltyDate < search.ToRequestDate.Value.Date.AddDays(1));
            return query.OrderByDescending(p => p.PenaltyDate).ToList();
        }

        public IQueryable<PenaltyRequestSignature> GetPenaltyRequestSignatureByUser(RequestSearchModel search)
        {
            // Steps with Turn Waiting are hidden, so the signer sees current and finished steps.
            // The IQueryable is ordered by the request's CreationDate, newest first.
            var query = _context.PenaltyRequestSignatures
                .Include(p => p.WFPenaltyRequestNavigation).ThenInclude(r => r.PenaltiesListNavigation)
                .Include(p => p.WFRequestStatusNavigation)
                .Where(p => p.UserCode == search.SrchUserId && p.Turn != (byte)SignatoryTurn.Waiting);
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.WFPenaltyRequestNavigation.EmployeeCode == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.WFPenaltyRequestNavigation.PenaltyDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.WFPenaltyRequestNavigation.PenaltyDate < search.ToRequestDate.Value.Date.AddDays(1));
            return query.OrderByDescending(p => p.WFPenaltyRequestNavigation.CreationDate);
        }

        public List<PenaltyRequestSignature> GetPenaltyRequestSignature(int penaltyRequestCode)
        {
            // Every step of one request is returned in step order, with the requester, status and
            // signer's employee loaded.
            return _context.PenaltyRequestSignatures
                .Include(p => p.WFPenaltyRequestNavigation).ThenInclude(r => r.EmployeesCodeNavigation)
                .Include(p => p.WFRequestStatusNavigation)
                .Include(p => p.SecurityUserNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Where(p => p.PenaltyRequestCode == penaltyRequestCode)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }
    }
}
