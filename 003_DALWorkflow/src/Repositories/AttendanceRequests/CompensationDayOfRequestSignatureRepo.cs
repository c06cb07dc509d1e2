using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CompensationDayOfRequestSignatureRepo : ICompensationDayOfRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<CompensationRequestForADayOfRestSignature> GetCompensationRequestsSignatures(long id)
        {
            return _context.CompensationRequestForADayOfRestSignatures.AsNoTracking()
                .Include(s => s.CompensationRequestForAdayOfRest.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.CompensationRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public CompensationRequestForADayOfRestSignature GetSignatureById(long id)
        {
            return _context.CompensationRequestForADayOfRestSignatures.Include(s => s.CompensationRequestForAdayOfRest).FirstOrDefault(s => s.CompensationRequestSignatureCode == id);
        }

        public int SaveSignature(CompensationRequestForADayOfRestSignature signature, out long signatureId)
        {
            var request = _context.CompensationDayOfRequests.Include(p => p.CompensationRequestForADayOfRestSignatures)
                .First(p => p.CompensationDayOfRequestId == signature.CompensationRequestCode);
            var stored = request.CompensationRequestForADayOfRestSignatures.First(s => s.CompensationRequestSignatureCode == signature.CompensationRequestSignatureCode);
            stored.Approved = signature.Approved;
            stored.Turn = signature.Turn;
            stored.SignatureDate = signature.SignatureDate;
            stored.SignatureTime = signature.SignatureTime;
            stored.SignatureDateHijri = signature.SignatureDateHijri;
            stored.SignatureComment = signature.SignatureComment;
            signatureId = stored.CompensationRequestSignatureCode;
            return SignatureChain.MoveOn(request.CompensationRequestForADayOfRestSignatures.ToList(), stored, stored.Approved, stored.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, t) => s.Turn = t, (s, a) => s.Approved = a, (s, c) => s.SignatureCommentInverse = c,
                a => request.DepartmentApproval = a);
        }
    }
}
