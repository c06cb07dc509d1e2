/*
 * Keeps client users' requests, their signature chains and their attached files in the workflow
 * context through EF Core. Writes are only staged, and nothing here calls SaveChanges, so the
 * caller commits a batch: for example, AddCancelRequest stages the new request together with its
 * base request's IsCanceled flag. Reads meant for display use AsNoTracking, while rows about to be
 * changed are loaded tracked. SaveSignature follows the same steps as the branch version but
 * changes tracked rows instead of issuing SQL, and it reports a department approval by setting it
 * on the tracked request.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Requests of client users (WF_ClientMasterRequests) with their signatures and files. The
    /// string results are empty when the change was made, otherwise the message saying why not.
    /// </summary>
    public class ClientMasterRequestRepo : IClientMasterRequestRepo<WfClientMasterRequest>
    {
        private WorkflowContext _context;

        public ClientMasterRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<WfClientMasterRequest> GetAll(RequestSearchModel search)
        {
            // Each filter below is added only when its value is present, so an empty search
            // returns every request.
            var query = _context.WfClientMasterRequests.AsNoTracking().AsQueryable();
            if (search.SrchRequestType.HasValue)
                query = query.Where(p => p.RequestTypeId == search.SrchRequestType);
            if (search.SrchEmployeeCode.HasValue)
                query = query.Where(p => p.EmployeeCode == search.SrchEmployeeCode);
            // UserId limits the list to requests that user created.
            if (search.UserId.HasValue)
                query = query.Where(p => p.CreatedBy == search.UserId);
            // Dates count as whole days: from midnight of the from-day up to, but not including,
            // midnight after the to-day, so a to-date with a time still covers all of that day.
            if (search.SrchFromDate.HasValue)
                query = query.Where(p => p.RequestDate >= search.SrchFromDate.Value.Date);
            if (search.SrchToDate.HasValue)
                query = query.Where(p => p.RequestDate < search.SrchToDate.Value.Date.AddDays(1));
            // Newest first, going by the highest MasterRequestCode.
            return query.OrderByDescending(p => p.MasterRequestCode).ToList();
        }

        /// <summary>
        /// The first pending signature of the request, 0 when none.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int masterRequestCode)
        {
            // When several steps are pending, the lowest StepNumber wins. For example, with steps
            // 2 and 3 pending, step 2's code is returned.
            return _context.WfClientMasterRequestsSignatures
                .Where(s => s.MasterRequestCode == masterRequestCode && s.Turn == (byte)WfTurns.SignaturePendingYourTurn)
                .OrderBy(s => s.StepNumber).Select(s => s.MasterRequestSignatureCode).FirstOrDefault();
        }

        public WfClientMasterRequest GetById(int id)
        {
            // Loaded tracked, with signatures and files included, so the whole graph can be
            // changed and saved; null when the code is unknown.
            return _context.WfClientMasterRequests.Include(p => p.WfClientMasterRequestsSignatures)
                .Include(p => p.WfClientMasterRequestsFiles)
                .FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public WfClientMasterRequest GetMasterRequestWithOutSigById(int id)
        {
            // Without includes and detached, for reading only; null when not found.
            return _context.WfClientMasterRequests.AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// True when the request may be stored: no other live request of the type for the employee
        /// on the same day, and, when cantAddOtherReqWhenHavePending, none of the type still
        /// pending.
        /// </summary>
        public bool ValidateDuplicateRequest(int? masterRequestCode, int requestTypeCode, int? employeeCode, DateTime? requestDate, bool cantAddOtherReqWhenHavePending = false)
        {
            // others leaves out the request itself, canceled requests and refused ones. So an edit
            // never clashes with its own row, and a canceled or refused request never blocks a new
            // one.
            var others = _context.WfClientMasterRequests.Where(p => p.MasterRequestCode != masterRequestCode
                && p.RequestTypeId == requestTypeCode && p.EmployeeCode == employeeCode && !p.IsCanceled && p.DepartmentApproval != (byte)departmentApproval.Refused);
            // A null DepartmentApproval counts as pending, just like the Pending value.
            if (cantAddOtherReqWhenHavePending && others.Any(p => p.DepartmentApproval == null || p.DepartmentApproval == (byte)departmentApproval.Pending))
                return false;
            // With no request date, only the pending check above applies.
            if (requestDate.HasValue)
            {
                // The window runs from midnight to the next midnight, so any time on the same
                // calendar day collides. For example, an existing request at 15:30 blocks one at
                // 09:00 that day.
                var day = requestDate.Value.Date;
                var next = day.AddDays(1);
                return !others.Any(p => p.RequestDate >= day && p.RequestDate < next);
            }
            return true;
        }

        /// <summary>
        /// True when the request date lies within the days before and after today that the request
        /// type allows.
        /// </summary>
        public bool ValidateBeforeAndAfterRequestDate(DateTime? requestDateTime, int requestTypeCode)
        {
            // An unknown request type or a missing date passes without any check.
            var requestType = _context.WfRequestTypes.AsNoTracking().FirstOrDefault(p => p.RequestTypeId == requestTypeCode);
            if (requestType == null || !requestDateTime.HasValue)
                return true;
            // Limits are counted in whole days from today's local date, and the time of the
            // request is dropped.
            var today = DateTime.Today;
            var date = requestDateTime.Value.Date;
            // For example, with SubmitBeforRequestDate 3, dates more than three days before today
            // are rejected. A null limit leaves that side open.
            if (requestType.SubmitBeforRequestDate.HasValue && date < today.AddDays(-requestType.SubmitBeforRequestDate.Value))
                return false;
            // In the same way, with SubmitAfterRequestDate 5, dates more than five days after
            // today are rejected.
            if (requestType.SubmitAfterRequestDate.HasValue && date > today.AddDays(requestType.SubmitAfterRequestDate.Value))
                return false;
            return true;
        }

        public WfRequestType GetRequestTypeById(int id)
        {
            // Find returns a tracked entity, or null when the id is unknown.
            return _context.WfRequestTypes.Find(id);
        }

        public string Add(WfClientMasterRequest entity)
        {
            // The add is only staged, and the empty string reports that it was accepted.
            _context.WfClientMasterRequests.Add(entity);
            return string.Empty;
        }

        /// <summary>
        /// Adds the request that cancels a stored one and marks the stored one canceled.
        /// </summary>
        public string AddCancelRequest(WfClientMasterRequest entity)
        {
            _context.WfClientMasterRequests.Add(entity);
            // With no BaseRequestCode, only the add happens. Otherwise the message from canceling
            // the base is returned, for example MsgRequestNotFound when the base does not exist,
            // while the new request stays staged either way.
            return entity.BaseRequestCode.HasValue ? SetBaseRequestCanceled(entity.BaseRequestCode.Value) : string.Empty;
        }

        public string SetBaseRequestCanceled(int masterRequestCode)
        {
            return CanceledRequest(masterRequestCode, true);
        }

        public string Edit(WfClientMasterRequest entity)
        {
            // Find returns the tracked instance if one is already loaded, which the check below
            // depends on.
            var stored = _context.WfClientMasterRequests.Find(entity.MasterRequestCode);
            if (stored == null)
                return "MsgRequestNotFound";
            // A separate object has its values copied onto the tracked row. When the caller passes
            // the tracked row itself, its changes are already tracked and nothing needs copying.
            if (!ReferenceEquals(stored, entity))
                _context.Entry(stored).CurrentValues.SetValues(entity);
            return string.Empty;
        }

        /// <summary>
        /// Removes the request with its signatures and files, unless a signature is already done.
        /// </summary>
        public string Remove(WfClientMasterRequest entity)
        {
            // Any signature whose Turn shows an action taken blocks the delete and returns the
            // message.
            if (CheckHaveAnySignatureDone(entity.MasterRequestCode))
                return "MsgCanNotDeleteSignedRequest";
            // Signatures and files are staged for removal along with the request, so none of them
            // is left pointing at a deleted request.
            _context.WfClientMasterRequestsSignatures.RemoveRange(_context.WfClientMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode));
            _context.WfClientMasterRequestsFiles.RemoveRange(_context.WfClientMasterRequestsFiles.Where(f => f.MasterRequestCode == entity.MasterRequestCode));
            var stored = _context.WfClientMasterRequests.Find(entity.MasterRequestCode);
            // The tracked row is removed when one is found; otherwise the passed entity is
            // attached and marked for removal.
            _context.WfClientMasterRequests.Remove(stored ?? entity);
            return string.Empty;
        }

        /// <summary>
        /// Replaces the request's stored signature chain with the entity's.
        /// </summary>
        public string SaveRequestSignatures(WfClientMasterRequest entity)
        {
            // The MasterRequestCode != 0 test stops a request without a stored code from matching
            // any stored rows. For a stored request, the old chain is marked deleted before the
            // new one is staged.
            _context.WfClientMasterRequestsSignatures.RemoveRange(_context.WfClientMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode && entity.MasterRequestCode != 0));
            foreach (var signature in entity.WfClientMasterRequestsSignatures)
            {
                // Every signature is tied to the request's code, whatever code it carried in.
                signature.MasterRequestCode = entity.MasterRequestCode;
                // Detached signatures are added as new rows. Ones the context already tracks keep
                // their current state, so they are not added twice.
                if (_context.Entry(signature).State == EntityState.Detached)
                    _context.WfClientMasterRequestsSignatures.Add(signature);
            }
            return string.Empty;
        }

        /// <summary>
        /// Stores the signer's decision (also on the other listed signatures) and moves the chain
        /// on; returns the next pending signer's user code (0 when none) and that signature's code.
        /// </summary>
        public int SaveSignature(WfClientMasterRequestsSignature entity, RequestType requestType, out int nextSignId, List<int> masterRequestSignatureCodes = null)
        {
            // Loaded tracked and in step order, so the changes below are picked up by the caller's
            // SaveChanges.
            var signatures = _context.WfClientMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode)
                .OrderBy(s => s.StepNumber).ToList();
            // First throws when the signature is not in this request's chain, before any row is
            // changed.
            var current = signatures.First(s => s.MasterRequestSignatureCode == entity.MasterRequestSignatureCode);
            // Listed codes are matched only within this request's chain, so codes from other
            // requests have no effect.
            foreach (var signature in signatures.Where(s => s == current || (masterRequestSignatureCodes != null && masterRequestSignatureCodes.Contains(s.MasterRequestSignatureCode))))
            {
                signature.Turn = (byte)WfTurns.SignatureActionTaken;
                signature.Approved = entity.Approved;
                // With no date supplied, the local time of the server running this code is stored.
                signature.SignatureDate = entity.SignatureDate ?? DateTime.Now;
                signature.SignatureComment = entity.SignatureComment;
            }
            // Loaded before MoveOn so that the approval callback can set DepartmentApproval
            // directly on the tracked request.
            var request = _context.WfClientMasterRequests.Find(entity.MasterRequestCode);
            // The same accessors and setters are passed as in the branch repository. The return
            // value is the next signer's user code, with 0 meaning there is none.
            int nextUser = SignatureChain.MoveOn(signatures, current, entity.Approved, entity.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, turn) => s.Turn = turn, (s, approved) => s.Approved = approved, (s, comment) => s.InverseComment = comment,
                approval => request.DepartmentApproval = approval);
            // The first signature still pending for nextUser. The nextUser != 0 test makes a next
            // user of 0 give a nextSignId of 0.
            nextSignId = signatures.Where(s => nextUser != 0 && s.Turn == (byte)WfTurns.SignaturePendingYourTurn && s.UserCode == nextUser)
                .Select(s => s.MasterRequestSignatureCode).FirstOrDefault();
            return nextUser;
        }

        public List<WfClientMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel)
        {
            // Applies exactly the filters of GetAll, including limiting to requests created by
            // UserId.
            return GetAll(requestSearchModel);
        }

        /// <summary>
        /// The signatures pending for the searched user.
        /// </summary>
        public List<WfClientMasterRequestsSignature> GetMasterRequestSignaturesByUser(RequestSearchModel searchModel)
        {
            // Only signatures waiting on this user are returned, newest request first.
            return _context.WfClientMasterRequestsSignatures.AsNoTracking()
                .Where(s => s.UserCode == searchModel.UserId && s.Turn == (byte)WfTurns.SignaturePendingYourTurn)
                .OrderByDescending(s => s.MasterRequestCode).ToList();
        }

        public List<WfClientMasterRequestsSignature> GetMasterRequestsSignatures(int id)
        {
            // Detached and in signing order, for display.
            return _context.WfClientMasterRequestsSignatures.AsNoTracking()
                .Where(s => s.MasterRequestCode == id).OrderBy(s => s.StepNumber).ToList();
        }

        public WfClientMasterRequestsSignature GetSignatureById(long masterRequestSignatureCode)
        {
            // Returned tracked, so a caller can change it and save; null when not found.
            return _context.WfClientMasterRequestsSignatures.FirstOrDefault(s => s.MasterRequestSignatureCode == masterRequestSignatureCode);
        }

        public bool CheckHaveAnySignatureDone(int masterRequestCode)
        {
            // Here a signature is done when its Turn is SignatureActionTaken, while the branch
            // repository checks for a SignatureDate instead.
            return _context.WfClientMasterRequestsSignatures.Any(s => s.MasterRequestCode == masterRequestCode && s.Turn == (byte)WfTurns.SignatureActionTaken);
        }

        public int GetCountByUser(int userId, int requestType)
        {
            // Counts every request the user created of that type, canceled and refused ones
            // included.
            return _context.WfClientMasterRequests.Count(p => p.CreatedBy == userId && p.RequestTypeId == requestType);
        }

        public List<WfClientMasterRequestsFile> GetMasterRequestsFile(int masterRequestCode)
        {
            return _context.WfClientMasterRequestsFiles.AsNoTracking().Where(f => f.MasterRequestCode == masterRequestCode).ToList();
        }

        public void RemoveOldMasterRequestsFiles(int id)
        {
            // Only staged for deletion; the caller adds the replacement files and saves.
            _context.WfClientMasterRequestsFiles.RemoveRange(_context.WfClientMasterRequestsFiles.Where(f => f.MasterRequestCode == id));
        }

        /// <summary>
        /// True when a request canceling this one exists.
        /// </summary>
        public bool TrackCanceledExist(int masterRequestCode)
        {
            // Any request naming this one as its BaseRequestCode counts, whatever that request's
            // own state.
            return _context.WfClientMasterRequests.Any(p => p.BaseRequestCode == masterRequestCode);
        }

        public List<WfClientMasterRequest> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes)
        {
            // An empty list of codes becomes an empty IN filter and returns no requests.
            return _context.WfClientMasterRequests.AsNoTracking().Where(p => masterRequestCodes.Contains(p.MasterRequestCode)).ToList();
        }

        public List<WfClientMasterRequest> GetMasterRequestNumbersByRequestType(int requestType)
        {
            // Returns every request of the type, including canceled ones, without tracking.
            return _context.WfClientMasterRequests.AsNoTracking().Where(p => p.RequestTypeId == requestType).ToList();
        }

        public string AddMasterRequestsFiles(ICollection<WfClientMasterRequestsFile> entity)
        {
            // The files are staged as new rows; the empty string reports success.
            _context.WfClientMasterRequestsFiles.AddRange(entity);
            return string.Empty;
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // Returns 0 when no signature has that code.
            return _context.WfClientMasterRequestsSignatures.Where(s => s.MasterRequestSignatureCode == signatureCode)
                .Select(s => s.StepNumber).FirstOrDefault();
        }

        public string CanceledRequest(int masterRequestCode, bool canceled)
        {
            // Find loads the request tracked, so the flag change is saved by the caller's
            // SaveChanges. Passing false clears the flag.
            var request = _context.WfClientMasterRequests.Find(masterRequestCode);
            if (request == null)
                return "MsgRequestNotFound";
            request.IsCanceled = canceled;
            return string.Empty;
        }

        public void Dispose()
        {
            // After the first call the context is null, so any later call returns here.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
