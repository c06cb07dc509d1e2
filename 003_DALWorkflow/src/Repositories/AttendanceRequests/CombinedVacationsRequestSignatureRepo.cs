/*
 * Reads and updates signatures on combined vacation requests: replacement-employee checks, the
 * ordered signature list, single lookups and recording a signature. SaveSignature passes the
 * request's signatures to SignatureChain.MoveOn with a callback that sets the request's
 * DepartmentApproval, leaving the changes tracked and unsaved.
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
    public class CombinedVacationsRequestSignatureRepo : ICombinedVacationsRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationsRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Maps the acting user to their employee. The result is true only when that employee is
        /// named as ReplacementEmployeeCode on the requester of this request.
        /// </summary>
        public bool CheckIsReplacementEmployee(int actionBy, long unitNumber)
        {
            var employeeCode = _context.SecurityUsers.Where(u => u.SecurityUserCode == actionBy).Select(u => u.EmployeeCode).FirstOrDefault();
            // An unknown user, or a user with no linked employee, is never a replacement.
            if (!employeeCode.HasValue)
                return false;
            return _context.CombinedVacationRequests.Any(r => r.CombinedVacationRequestId == unitNumber && r.EmployeeCodeNavigation.ReplacementEmployeeCode == employeeCode);
        }

        public List<CombinedVacationRequestSignature> GetCombinedVacationsRequestSignature(long id)
        {
            // Untracked, ordered by StepNumber, with the requester, each signer's employee and the
            // status loaded.
            return _context.CombinedVacationRequestSignatures.AsNoTracking()
                .Include(s => s.VacationRequestCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.VacationRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public CombinedVacationRequestSignature GetSignatureById(long id)
        {
            return _context.CombinedVacationRequestSignatures.Include(s => s.VacationRequestCodeNavigation).FirstOrDefault(s => s.VacationRequestSignatureCode == id);
        }

        /// <summary>
        /// First throws when the request or the matching signature is missing. Returns the UserCode
        /// of the signature that MoveOn returns, or 0 when it returns null, and sets signatureId to
        /// the stored signature's code.
        /// </summary>
        public int SaveSignature(CombinedVacationRequestSignature signature, out long signatureId)
        {
            var request = _context.CombinedVacationRequests.Include(p => p.CombinedVacationRequestSignatures)
                .First(p => p.CombinedVacationRequestId == signature.VacationRequestCode);
            var stored = request.CombinedVacationRequestSignatures.First(s => s.VacationRequestSignatureCode == signature.VacationRequestSignatureCode);
            signatureId = stored.VacationRequestSignatureCode;
            return SignatureChain.MoveOn(request.CombinedVacationRequestSignatures.ToList(), stored, signature, signature.Approved, a => request.DepartmentApproval = a)?.UserCode ?? 0;
        }
    }
}
