/*
 * Reads and updates the signatures of promotion requests. The queries list one request's
 * signatures in step order, filter one user's signatures for paging, or fetch the request history
 * of employees. SaveSignature records one signer's decision on the tracked request, then passes
 * the whole signature list to SignatureChain.MoveOn with getters and setters for step, user, turn,
 * approval and inverse comment, plus a setter for the request's DepartmentApproval. Any change it
 * makes therefore lands on entities the context already tracks. Nothing here calls SaveChanges, so
 * the caller must save.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PromotionRequestSignaturRepo : IPromotionRequestSignaturRepo
    {
        private readonly WorkflowContext _context;

        public PromotionRequestSignaturRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns every signature row of the request in step order, with the signer's user and
        /// employee, the status and the request's employee loaded; the list is empty when the
        /// request has none.
        /// </summary>
        public List<PromotionRequestSignature> GetPromotionRequestSignature(long id)
        {
            return _context.PromotionRequestSignatures
                .Include(p => p.SecurityUserCodeNavgation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WFRequestStatusCodeNavgation)
                .Include(p => p.WfPromotionRequestCodeNavgation).ThenInclude(r => r.EmployeesCodeNavgation)
                .Where(p => p.PromotionRequestCode == id)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }

        /// <summary>
        /// The user's signatures that are pending now or already taken (turn 0 or 1), newest first.
        /// </summary>
        public IQueryable<PromotionRequestSignature> GetPromotionRequestSignatureByUser(RequestSearchModel search)
        {
            // The search must carry SrchUserId; each other filter is optional and is joined with
            // AND, and both effect-date bounds are inclusive against the request's EffectDate.
            var query = _context.PromotionRequestSignatures.Where(p => p.UserCode == search.SrchUserId && (p.Turn == (byte)SignatoryTurn.Current || p.Turn == (byte)SignatoryTurn.Done));
            if (search.SrchEmployeeId.HasValue)
                query = query.Where(p => p.WfPromotionRequestCodeNavgation.EmployeeCode == search.SrchEmployeeId);
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.WfPromotionRequestCodeNavgation.EffectDate >= search.FromRequestDate);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.WfPromotionRequestCodeNavgation.EffectDate <= search.ToRequestDate);
            // The query is not run here, so the caller can page or project before it reaches the
            // database.
            return query.OrderByDescending(p => p.PromotionRequestSignatureCode);
        }

        public PromotionRequestSignature GetSignatureById(long id)
        {
            // Returns the tracked signature without navigations, or null when the code is unknown.
            return _context.PromotionRequestSignatures.FirstOrDefault(p => p.PromotionRequestSignatureCode == id);
        }

        /// <summary>
        /// The employee's promotion requests, newest first.
        /// </summary>
        public List<PromotionRequest> GetRequestHistory(RequestSearchModel search)
        {
            // The employee id wins over the employee code; when both are null the Where keeps
            // every row, so the history of all employees is returned.
            var employeeCode = search.SrchEmployeeId ?? search.SrchEmployeeCode;
            return _context.PromotionRequests
                .Include(p => p.DepartmentApprovalStatusCodeNavgation)
                .Where(p => employeeCode == null || p.EmployeeCode == employeeCode)
                .OrderByDescending(p => p.CreationDate)
                .ToList();
        }

        public int SaveSignature(PromotionRequestSignature signature, RequestType requestType, out long signatureCode)
        {
            // First throws when the request or the signature code is not found, so the caller must
            // pass an existing pair; loading all signatures gives MoveOn the whole chain.
            var request = _context.PromotionRequests.Include(p => p.PromotionRequestSignatureNavigation)
                                                    .First(p => p.PromotionRequestCode == signature.PromotionRequestCode);
            var stored = request.PromotionRequestSignatureNavigation.First(s => s.PromotionRequestSignatureCode == signature.PromotionRequestSignatureCode);
            stored.Approved = signature.Approved;
            // The signer's turn is set to Done before MoveOn runs, so the chain already sees this
            // step as finished.
            stored.Turn = (byte)SignatoryTurn.Done;
            stored.SignatureDate = signature.SignatureDate;
            stored.SignatureTime = signature.SignatureTime;
            stored.SignatureDateHijri = signature.SignatureDateHijri;
            stored.SignatureComment = signature.SignatureComment;
            signatureCode = stored.PromotionRequestSignatureCode;
            // MoveOn's int result is returned unchanged; signatureCode is simply the stored
            // signature's own code.
            return SignatureChain.MoveOn(request.PromotionRequestSignatureNavigation.ToList(), stored, stored.Approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn.GetValueOrDefault(),
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                a => request.DepartmentApproval = a);
        }
    }
}
