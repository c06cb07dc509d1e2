/*
 * Reads and stages disclaimer request signatures, which are tied to a request by RequestCode and
 * ordered by StepNumber. SaveSignature loads the request's whole chain and passes it to
 * SignatureChain.MoveOn, returning the user id of the signature that MoveOn gives back.
 */
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class DisclaimerRequestSignatureRepo : IDisclaimerRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public DisclaimerRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int requestCode)
        {
            // Untracked, with the signer's employee and the status loaded, in step order.
            return _context.DisclaimerRequestSignatures.AsNoTracking()
                .Include(s => s.SecurityUserNavigation.EmployeeCodeNavigation)
                .Include(s => s.WFRequestStatusNavigation)
                .Where(s => s.RequestCode == requestCode)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }

        public void AddRange(IEnumerable<DisclaimerRequestSignature> signatures)
        {
            _context.Set<DisclaimerRequestSignature>().AddRange(signatures);
        }

        /// <summary>
        /// The id of the lowest step, with ties broken by the lowest id; 0 when the request has no
        /// signatures.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(int requestCode)
        {
            return _context.Set<DisclaimerRequestSignature>()
                .Where(p => p.RequestCode == requestCode)
                .OrderBy(p => p.StepNumber)
                .ThenBy(p => p.DisclaimerRequestSignatureId)
                .Select(p => p.DisclaimerRequestSignatureId)
                .FirstOrDefault();
        }

        public DisclaimerRequestSignature GetSignatureById(long id)
        {
            return _context.DisclaimerRequestSignatures.FirstOrDefault(s => s.DisclaimerRequestSignatureId == id);
        }

        /// <summary>
        /// The disclaimer has no request row of its own: its chain is the signatures of the same
        /// request code and request type, and it ends when none of them waits any more.
        /// </summary>
        public int SaveSignature(DisclaimerRequestSignature signature, out long signatureId)
        {
            var signatures = _context.DisclaimerRequestSignatures
                .Where(s => s.RequestCode == signature.RequestCode && s.RequestTypeId == signature.RequestTypeId)
                .ToList();
            // First throws when the id is not in the chain loaded for this request code and
            // request type.
            var stored = signatures.First(s => s.DisclaimerRequestSignatureId == signature.DisclaimerRequestSignatureId);
            // Unlike the resignation chain, the id returned is that of the saved signature itself,
            // not the one MoveOn returns.
            signatureId = stored.DisclaimerRequestSignatureId;
            // The callback discards the approval value, since there is no request row to write it
            // to. The method returns 0 when MoveOn gives null.
            return SignatureChain.MoveOn(signatures, stored, signature, signature.Approved, a => { })?.UserId ?? 0;
        }
    }
}
