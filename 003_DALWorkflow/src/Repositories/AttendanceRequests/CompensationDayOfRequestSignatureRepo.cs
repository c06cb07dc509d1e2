/*
 * Reads and advances the signature chain of compensation day-off requests. The reads return either
 * all signatures of a request, with the employee, signer and status loaded, or one signature with
 * its request. SaveSignature loads the tracked request with its signatures and finds the stored
 * row that matches the incoming one. It then passes both to SignatureChain.MoveOn, whose callback
 * is the only place here that changes the request's DepartmentApproval. Changes stay in the
 * context until it is saved.
 */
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
            // The results are untracked and sorted by StepNumber, so edits to the returned objects
            // are not saved by this context.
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
            // Returns null when no signature has that code.
            return _context.CompensationRequestForADayOfRestSignatures.Include(s => s.CompensationRequestForAdayOfRest).FirstOrDefault(s => s.CompensationRequestSignatureCode == id);
        }

        public int SaveSignature(CompensationRequestForADayOfRestSignature signature, out long signatureId)
        {
            // First throws when the request or the matching signature is missing, so the incoming
            // signature must carry the codes of an existing request and of one of that request's
            // own signatures.
            var request = _context.CompensationDayOfRequests.Include(p => p.CompensationRequestForADayOfRestSignatures)
                .First(p => p.CompensationDayOfRequestId == signature.CompensationRequestCode);
            var stored = request.CompensationRequestForADayOfRestSignatures.First(s => s.CompensationRequestSignatureCode == signature.CompensationRequestSignatureCode);
            signatureId = stored.CompensationRequestSignatureCode;
            // The result is the UserCode of the signature MoveOn returns, or 0 when it returns
            // null; signatureId is always the stored signature's own code.
            return SignatureChain.MoveOn(request.CompensationRequestForADayOfRestSignatures.ToList(), stored, signature, signature.Approved, a => request.DepartmentApproval = a)?.UserCode ?? 0;
        }
    }
}
