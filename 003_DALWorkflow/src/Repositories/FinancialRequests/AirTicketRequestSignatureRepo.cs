/*
 * Reads and advances the approval chain of an air-ticket request. GetAirTicketRequestsSignatures
 * returns one request's signature rows in step order, with users, employees and statuses loaded
 * for display. SaveSignature loads the tracked request with its whole chain and finds the stored
 * row for the incoming signature. It then hands both to SignatureChain.MoveOn, together with a
 * setter for the request's DepartmentApproval. Nothing here calls SaveChanges, so changes made
 * through the tracked entities reach the database only when the caller saves the context.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class AirTicketRequestSignatureRepo : IAirTicketRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public AirTicketRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<WF_AirTicketRequestSignature> GetAirTicketRequestsSignatures(int id)
        {
            // AsNoTracking means the returned rows are not tracked, so editing them and then
            // saving the context writes nothing.
            return _context.WF_AirTicketRequestSignatures.AsNoTracking()
                .Include(s => s.AirTicketRequestCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.AirTicketRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public WF_AirTicketRequestSignature GetSignatureById(long id)
        {
            // The row comes back tracked, with its request loaded, or null when no row has this
            // code.
            return _context.WF_AirTicketRequestSignatures.Include(s => s.AirTicketRequestCodeNavigation).FirstOrDefault(s => s.AirTicketRequestSignatureCode == id);
        }

        public int SaveSignature(WF_AirTicketRequestSignature signature, out long signatureId)
        {
            // First throws when the request or its stored signature row is missing, so the
            // incoming signature must carry the codes of existing rows.
            var request = _context.WF_AirTicketRequests.Include(p => p.WF_AirTicketRequestSignatures)
                .First(p => p.AirTicketRequestCode == signature.AirTicketRequestCode);
            var stored = request.WF_AirTicketRequestSignatures.First(s => s.AirTicketRequestSignatureCode == signature.AirTicketRequestSignatureCode);
            signatureId = stored.AirTicketRequestSignatureCode;
            // The next signer is MoveOn's result UserCode, or 0 when it returns null. signatureId
            // always equals the incoming code, because stored was found by it.
            return SignatureChain.MoveOn(request.WF_AirTicketRequestSignatures.ToList(), stored, signature, signature.Approved, a => request.DepartmentApproval = a)?.UserCode ?? 0;
        }
    }
}
