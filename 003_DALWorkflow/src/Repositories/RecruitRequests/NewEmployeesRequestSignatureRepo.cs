/*
 * Reads and saves signatures on new employees requests. SaveSignature updates the stored row
 * inside the tracked request and hands the whole chain to SignatureChain.MoveOn. The by-user query
 * lists signatures that are the user's turn now or already done, with their request and its
 * approval status.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Enums;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewEmployeesRequestSignatureRepo : INewEmployeesRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public NewEmployeesRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<NewEmployeesRequestSignature> GetNewEmployeesRequestSignature(long id)
        {
            // The rows are detached and come in step order, each with its signer's employee and
            // the status row loaded.
            return _context.NewEmployeesRequestSignatures.AsNoTracking()
                .Include(s => s.SecurityUserCodeNavigations.EmployeeCodeNavigation)
                .Include(s => s.RequestStatusCodeNavigations)
                .Where(s => s.NewEmployeesRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public NewEmployeesRequestSignature GetSignatureById(long id)
        {
            // The row is tracked and has its parent request loaded; the result is null when the
            // code is unknown.
            return _context.NewEmployeesRequestSignatures.Include(s => s.NewEmployeesRequestCodeNavigation).FirstOrDefault(s => s.NewEmployeesRequestSignatureCode == id);
        }

        public int SaveSignature(NewEmployeesRequestSignature signature, out long signatureId)
        {
            // First throws InvalidOperationException when the request or the signature is not
            // found.
            var request = _context.NewEmployeesRequests.Include(p => p.NewEmployeesRequestSignatures)
                .First(p => p.NewEmployeesRequestCode == signature.NewEmployeesRequestCode);
            var stored = request.NewEmployeesRequestSignatures.First(s => s.NewEmployeesRequestSignatureCode == signature.NewEmployeesRequestSignatureCode);
            stored.Approved = signature.Approved;
            // Unlike the casual request version, the incoming Turn is copied as given rather than
            // forced to Done.
            stored.Turn = signature.Turn;
            stored.SignatureDate = signature.SignatureDate;
            stored.SignatureTime = signature.SignatureTime;
            stored.SignatureDateHijri = signature.SignatureDateHijri;
            stored.SignatureComment = signature.SignatureComment;
            signatureId = stored.NewEmployeesRequestSignatureCode;
            // Returns MoveOn's result. The lambdas read step, SecurityUserCode and turn, and write
            // turn, approval, SignatureCommentInverse and the request's DepartmentApproval.
            return SignatureChain.MoveOn(request.NewEmployeesRequestSignatures.ToList(), stored, stored.Approved, stored.SignatureComment,
                s => s.StepNumber, s => s.SecurityUserCode, s => s.Turn,
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                a => request.DepartmentApproval = a);
        }

        public IQueryable<NewEmployeesRequestSignature> GetNewEmployeesRequestSignaturesByUser(DAL.Workflow.Models.RequestSearchModel search)
        {
            var query = _context.NewEmployeesRequestSignatures
                .Include(s => s.NewEmployeesRequestCodeNavigation).ThenInclude(r => r.DepartmentApprovalNavigation)
                .Where(s => s.SecurityUserCode == search.SrchUserId && (s.Turn == (byte)SignatoryTurn.Current || s.Turn == (byte)SignatoryTurn.Done));
            if (search.FromRequestDate.HasValue)
                query = query.Where(s => s.NewEmployeesRequestCodeNavigation.CreationDate >= search.FromRequestDate.Value.Date);
            if (search.ToRequestDate.HasValue)
                query = query.Where(s => s.NewEmployeesRequestCodeNavigation.CreationDate < search.ToRequestDate.Value.Date.AddDays(1));
            // Newest request first, by creation date rather than signature code.
            return query.OrderByDescending(s => s.NewEmployeesRequestCodeNavigation.CreationDate);
        }
    }
}
