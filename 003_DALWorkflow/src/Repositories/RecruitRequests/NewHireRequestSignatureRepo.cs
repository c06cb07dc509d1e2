/*
 * Reads and records the signatures on a new-hire request's approval chain. The read methods return
 * signatures by the parent's creation date, by code, or for one request in step order.
 * SaveSignature stores one signer's decision on the tracked row and hands the request's whole
 * signature list to SignatureChain.MoveOn. MoveOn receives accessors and setters for step, user,
 * turn, approval and inverse comment, plus a setter for the request's department approval.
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
    public class NewHireRequestSignatureRepo : INewHireRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public NewHireRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<WF_NewHireRequestSignature> GetNewHireRequestSignaturesByUser(RequestSearchModel search)
        {
            // The query is tracked and unexecuted. The optional date bounds apply to the parent
            // request's creation date, are inclusive, and combine with AND.
            var query = _context.WF_NewHireRequestSignatures.AsQueryable();
            if (search.FromRequestDate.HasValue)
                query = query.Where(p => p.NewHireRequestCodeNavigation.CreationDate >= search.FromRequestDate);
            if (search.ToRequestDate.HasValue)
                query = query.Where(p => p.NewHireRequestCodeNavigation.CreationDate <= search.ToRequestDate);
            return query;
        }

        public WF_NewHireRequestSignature GetSignatureById(int id)
        {
            return _context.WF_NewHireRequestSignatures.FirstOrDefault(p => p.NewHireRequestSignatureCode == id);
        }

        public List<WF_NewHireRequestSignature> GetNewHireRequestSignatures(int id)
        {
            // Step order gives the chain in signing sequence. The signer user, their employee and
            // the approval row are eager-loaded.
            return _context.WF_NewHireRequestSignatures
                .Include(p => p.UserCodeNavigation).ThenInclude(u => u.EmployeeCodeNavigation)
                .Include(p => p.ApprovedNavigation)
                .Where(p => p.NewHireRequestCode == id)
                .OrderBy(p => p.StepNumber)
                .ToList();
        }

        public int SaveSignature(WF_NewHireRequestSignature signature, RequestType requestType, out int signatureCode)
        {
            // First throws when the request is missing or when the signature code is not among its
            // signatures.
            var request = _context.WF_NewHireRequests.Include(p => p.NewHireRequestSignatures)
                                                     .First(p => p.NewHireRequestCode == signature.NewHireRequestCode);
            var stored = request.NewHireRequestSignatures.First(s => s.NewHireRequestSignatureCode == signature.NewHireRequestSignatureCode);
            // The values go onto the tracked instance inside the loaded collection, so the list
            // passed to MoveOn already shows this signer as done, with their decision.
            stored.Approved = signature.Approved;
            stored.Turn = (byte)SignatoryTurn.Done;
            stored.SignatureDate = signature.SignatureDate;
            stored.SignatureTime = signature.SignatureTime;
            stored.SignatureDateHijri = signature.SignatureDateHijri;
            stored.SignatureComment = signature.SignatureComment;
            signatureCode = stored.NewHireRequestSignatureCode;
            // Nothing is saved here, and MoveOn's result is returned unchanged.
            return SignatureChain.MoveOn(request.NewHireRequestSignatures.ToList(), stored, stored.Approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn.GetValueOrDefault(),
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                a => request.DepartmentApproval = a);
        }
    }
}
