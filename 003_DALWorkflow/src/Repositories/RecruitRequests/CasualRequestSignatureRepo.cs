/*
 * Reads and saves signatures on casual requests, which form a chain ordered by StepNumber.
 * SaveSignature records one signatory's decision on its stored row. It then hands the whole chain
 * to SignatureChain.MoveOn together with accessors and setters, so turn, approval and the
 * request's DepartmentApproval are updated on tracked entities. Nothing here saves the context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using DAL.Workflow.Enums;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class CasualRequestSignatureRepo : ICasualRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CasualRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<WF_CasualRequestSignature> GetCasualRequestSignature(long id)
        {
            // The rows are tracked and come in step order, each with its signer's user, that
            // user's employee, and the status row loaded.
            return _context.WF_CasualRequestSignatures
                .Include(p => p.SecurityUser).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.WF_RequestStatus)
                .Where(p => p.CasualRequestCode == id)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }

        /// <summary>
        /// The user's signatures that are pending now or already taken (turn 0 or 1), newest first.
        /// </summary>
        public IQueryable<WF_CasualRequestSignature> GetCasualRequestsByUser(RequestSearchModel search)
        {
            var query = _context.WF_CasualRequestSignatures.Where(p => p.UserCode == search.SrchUserId && (p.Turn == (byte)SignatoryTurn.Current || p.Turn == (byte)SignatoryTurn.Done));
            // The query stays tracked. The date filters look at the parent request's
            // EventDateFrom, and both bounds are inclusive.
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.WF_CasualRequest.EventDateFrom >= search.FromRequestDate);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.WF_CasualRequest.EventDateFrom <= search.ToRequestDate);
            // Ordered by signature code, not by request date.
            return query.OrderByDescending(p => p.CasualRequestSignatureCode);
        }

        public WF_CasualRequestSignature GetSignatureById(long id)
        {
            return _context.WF_CasualRequestSignatures.FirstOrDefault(p => p.CasualRequestSignatureCode == id);
        }

        public int SaveSignature(WF_CasualRequestSignature signature, RequestType requestType, out long signatureCode)
        {
            // First throws InvalidOperationException when the request or the signature code is not
            // found, so both must already exist.
            var request = _context.WF_CasualRequests.Include(p => p.WF_CasualRequestSignature)
                                                    .First(p => p.CasualRequestCode == signature.CasualRequestCode);
            var stored = request.WF_CasualRequestSignature.First(s => s.CasualRequestSignatureCode == signature.CasualRequestSignatureCode);
            stored.Approved = signature.Approved;
            // Turn is always set to Done here, whatever the incoming signature holds.
            stored.Turn = (byte)SignatoryTurn.Done;
            stored.SignatureDate = signature.SignatureDate;
            stored.SignatureTime = signature.SignatureTime;
            stored.SignatureDateHijri = signature.SignatureDateHijri;
            stored.SignatureComment = signature.SignatureComment;
            signatureCode = stored.CasualRequestSignatureCode;
            // Returns whatever MoveOn returns. The lambdas give MoveOn each row's step number,
            // user and turn, write turn, approval and SignatureCommentInverse back onto rows, and
            // set the request's DepartmentApproval.
            return SignatureChain.MoveOn(request.WF_CasualRequestSignature.ToList(), stored, stored.Approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                a => request.DepartmentApproval = a);
        }
    }
}
