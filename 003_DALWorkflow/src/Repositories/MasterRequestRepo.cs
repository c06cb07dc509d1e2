/*
 * Reads and writes master requests and their signature chains, conditions and files through the
 * workflow context. Most reads return queries that the caller composes further and runs, and
 * writes only change tracked entities until the unit of work saves. Searches go through
 * MasterRequestQuery.Filter, and the pending checks share Pending(). Signing goes through
 * SaveSignature, which marks the signer's row and any listed ones, then lets SignatureChain.MoveOn
 * set the following turns and the request's department approval.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The master requests (WF_MasterRequests) over the branch context; changes are saved by the
    /// unit of work.
    /// </summary>
    public class MasterRequestRepo : IMasterRequestRepo<WfMasterRequest>
    {
        private readonly WorkflowContext _context;

        public MasterRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its signatures, track and the type details the signature workflow
        /// reads; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            // Tracked, so edits to the result and its included rows are saved. AsSplitQuery sends
            // a separate SQL query per included collection, instead of one join that would
            // multiply rows across the five includes.
            return _context.WfMasterRequests
                .Include(p => p.WfMasterRequestsSignatures)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.FingerAreaEmployeeRequestNavigations)
                .Include(p => p.FinancialPaymentHrRequestNavigations)
                .Include(p => p.TransferRequestNavigations)
                .AsSplitQuery()
                .FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(WfMasterRequest entity)
        {
            // Attaches the instance if it is detached and marks every column modified, so the save
            // writes all values from this object. EF Core rejects the attach if another instance
            // with the same key is already tracked, a case UpdateMasterRequest handles by copying
            // values.
            _context.Entry(entity).State = EntityState.Modified;
        }

        private IQueryable<WfMasterRequest> Search(RequestSearchModel search)
        {
            // No tracking: search results are for listing, and edits to them are not saved.
            return MasterRequestQuery.Filter(_context.WfMasterRequests.AsNoTracking(), search);
        }

        /// <summary>
        /// Pending: no department decision yet and not canceled.
        /// </summary>
        private IQueryable<WfMasterRequest> Pending()
        {
            // A null DepartmentApproval does not count as pending here, unlike the pending rule in
            // ValidateDuplicateRequest.
            return _context.WfMasterRequests.Where(p => p.DepartmentApproval == (byte)departmentApproval.Pending && !p.Canceled);
        }

        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return Search(search);
        }

        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search, Expression<Func<WfMasterRequest, bool>> predicate)
        {
            // The extra predicate is applied after the search filter, so it can only narrow the
            // result.
            return Search(search).Where(predicate);
        }

        /// <summary>
        /// The searched employee's requests only (none when no employee is searched).
        /// </summary>
        public IQueryable<WfMasterRequest> GetAllByEmployee(RequestSearchModel search)
        {
            return Search(search).Where(p => p.EmployeeCode == search.SrchEmployeeCode);
        }

        public IQueryable<WfMasterRequest> GetMasterRequestById(int id)
        {
            // Tracked, unlike GetMasterRequestWithOutSigById.
            return _context.WfMasterRequests.Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// The first pending signature of the request, 0 when none.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int masterRequestCode)
        {
            // Among the signatures whose turn is pending, the lowest step wins. FirstOrDefault on
            // an int yields 0 when there are none.
            return _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == masterRequestCode && s.Turn == (byte)WfTurns.SignaturePendingYourTurn)
                .OrderBy(s => s.StepNumber).Select(s => s.MasterRequestSignatureCode).FirstOrDefault();
        }

        public IQueryable<WfMasterRequest> GetQueryableMasterRequestById(int id)
        {
            // Tracked together with its signatures, so the caller can change both and save.
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures).Where(p => p.MasterRequestCode == id);
        }

        public IQueryable<WfMasterRequest> GetMasterRequestWithOutSigById(int id)
        {
            return _context.WfMasterRequests.AsNoTracking().Where(p => p.MasterRequestCode == id);
        }

        public IQueryable<WfMasterRequest> GetDetails(int id)
        {
            // Untracked, with signatures, for display.
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures).AsNoTracking().Where(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// True when the request may be stored: no other live request of the type for the employee
        /// on the same day, and, when cantAddOtherReqWhenHavePending, none of the type still
        /// pending.
        /// </summary>
        public bool ValidateDuplicateRequest(int? masterRequestCode, int requestTypeCode, int? employeeCode, DateTime? requestDate, bool cantAddOtherReqWhenHavePending = false)
        {
            // The request's own code is excluded, so editing a request does not collide with
            // itself. Canceled and refused requests never block. The query runs only inside the
            // Any calls below.
            var others = _context.WfMasterRequests.Where(p => p.MasterRequestCode != masterRequestCode
                && p.RequestTypeCode == requestTypeCode && p.EmployeeCode == employeeCode && !p.Canceled && p.DepartmentApproval != (byte)departmentApproval.Refused);
            // A null DepartmentApproval counts as pending here as well as the Pending value.
            if (cantAddOtherReqWhenHavePending && others.Any(p => p.DepartmentApproval == null || p.DepartmentApproval == (byte)departmentApproval.Pending))
                return false;
            if (requestDate.HasValue)
            {
                // A request time such as 14:30 becomes that day's midnight, and next is the
                // following midnight. Any other live request from 00:00 up to just before the next
                // midnight therefore blocks, and the range keeps the comparison on the stored
                // column.
                var day = requestDate.Value.Date;
                var next = day.AddDays(1);
                return !others.Any(p => p.RequestDate >= day && p.RequestDate < next);
            }
            // Without a requestDate, only the pending rule above applies.
            return true;
        }

        public WfRequestType GetRequestTypeById(int id)
        {
            // Find returns an already tracked type when there is one, otherwise it queries the
            // database.
            return _context.WfRequestTypes.Find(id);
        }

        public void Add(WfMasterRequest entity)
        {
            _context.WfMasterRequests.Add(entity);
        }

        public void SetBaseRequestCanceled(int masterRequestCode)
        {
            // The flag is set on the tracked request and written on save. An unknown code changes
            // nothing.
            var request = _context.WfMasterRequests.Find(masterRequestCode);
            if (request != null)
                request.Canceled = true;
        }

        /// <summary>
        /// Removes the request with its signatures, files and conditions.
        /// </summary>
        public void Remove(WfMasterRequest entity)
        {
            int code = entity.MasterRequestCode;
            // Each RemoveRange loads the matching dependent rows and queues them for deletion with
            // the request, so one save clears signature files, signatures, files and conditions.
            _context.MasterRequestsSignatureFiles.RemoveRange(_context.MasterRequestsSignatureFiles.Where(f => f.MasterRequestCode == code));
            _context.WfMasterRequestsSignatures.RemoveRange(_context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == code));
            _context.WfMasterRequestsFiles.RemoveRange(_context.WfMasterRequestsFiles.Where(f => f.MasterRequestCode == code));
            _context.WfMasterRequestsConditions.RemoveRange(_context.WfMasterRequestsConditions.Where(c => c.MasterRequestCode == code));
            // Removing the tracked instance avoids attaching a second object with the same key
            // when the caller passes a detached copy. The given entity is used only when no stored
            // row is found.
            var stored = _context.WfMasterRequests.Find(code);
            _context.WfMasterRequests.Remove(stored ?? entity);
        }

        /// <summary>
        /// Adds the request's signature chain.
        /// </summary>
        public void SaveRequestSignatures(WfMasterRequest entity)
        {
            foreach (var signature in entity.WfMasterRequestsSignatures)
            {
                // Each signature copies the request's current MasterRequestCode, so the request
                // must already carry its code when this is called.
                signature.MasterRequestCode = entity.MasterRequestCode;
                // Signatures already tracked keep their state, so calling this twice does not add
                // them twice.
                if (_context.Entry(signature).State == EntityState.Detached)
                    _context.WfMasterRequestsSignatures.Add(signature);
            }
        }

        /// <summary>
        /// Stores the signer's decision (also on the other listed signatures) and moves the chain
        /// on (SignatureChain); returns the next pending signer's user code (0 when none) and that
        /// signature's code.
        /// </summary>
        public int SaveSignature(WfMasterRequestsSignature entity, RequestType requestType, out int nextSignId, List<int> masterRequestSignatureCodes = null)
        {
            // The whole chain is loaded tracked and in step order, so every change below,
            // including those made by SignatureChain.MoveOn, is saved. First throws when the
            // signature code does not belong to this request.
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode)
                .OrderBy(s => s.StepNumber).ToList();
            var current = signatures.First(s => s.MasterRequestSignatureCode == entity.MasterRequestSignatureCode);
            // Listed codes affect only signatures of this request, since the loop filters the
            // loaded chain. A null list marks the current signer alone.
            foreach (var signature in signatures.Where(s => s == current || (masterRequestSignatureCodes != null && masterRequestSignatureCodes.Contains(s.MasterRequestSignatureCode))))
            {
                signature.Turn = (byte)WfTurns.SignatureActionTaken;
                signature.Approved = entity.Approved;
                // Without a date from the caller, the local time of the call is recorded.
                signature.SignatureDate = entity.SignatureDate ?? DateTime.Now;
                signature.SignatureComment = entity.SignatureComment;
            }
            // The request is tracked, so the department approval written by the callback is saved.
            var request = _context.WfMasterRequests.Find(entity.MasterRequestCode);
            // The same tracked list is passed in, with accessors for step, user and turn and
            // setters for turn, approval and InverseComment, so the chain is updated in place.
            int nextUser = SignatureChain.MoveOn(signatures, current, entity.Approved, entity.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, turn) => s.Turn = turn, (s, approved) => s.Approved = approved, (s, comment) => s.InverseComment = comment,
                approval => request.DepartmentApproval = approval);
            // Picks the first row in step order that is pending for the returned user. It is 0
            // when nextUser is 0 or no row matches.
            nextSignId = signatures.Where(s => nextUser != 0 && s.Turn == (byte)WfTurns.SignaturePendingYourTurn && s.UserCode == nextUser)
                .Select(s => s.MasterRequestSignatureCode).FirstOrDefault();
            return nextUser;
        }

        public List<WfMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel)
        {
            // Runs the whole filtered search with no paging and returns untracked results.
            return Search(requestSearchModel).ToList();
        }

        /// <summary>
        /// The signatures pending for the searched user, newest request first.
        /// </summary>
        public IQueryable<WfMasterRequestsSignature> GetMasterRequestSignaturesByUser(RequestSearchModel searchModel)
        {
            // Untracked. Only signatures whose turn is pending for searchModel.UserId are kept,
            // and the request-type and employee filters apply only when given.
            var query = _context.WfMasterRequestsSignatures.Include(s => s.MasterRequestCodeNavigation).AsNoTracking()
                .Where(s => s.UserCode == searchModel.UserId && s.Turn == (byte)WfTurns.SignaturePendingYourTurn);
            if (searchModel.SrchRequestType.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.RequestTypeCode == searchModel.SrchRequestType);
            if (searchModel.SrchEmployeeCode.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.EmployeeCode == searchModel.SrchEmployeeCode);
            return query.OrderByDescending(s => s.MasterRequestCode);
        }

        public PagingResult<WfMasterRequestsSignature> GetPagingMasterRequestSignaturesByUser(RequestSearchModel searchModel)
        {
            return GetMasterRequestSignaturesByUser(searchModel).ToPagingResult(searchModel);
        }

        public List<WfMasterRequestsSignature> GetMasterRequestsSignatures(int id)
        {
            // Ordered by step, with the request and its employee loaded, for showing the signature
            // chain.
            return _context.WfMasterRequestsSignatures.AsNoTracking()
                .Include(s => s.MasterRequestCodeNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .Where(s => s.MasterRequestCode == id).OrderBy(s => s.StepNumber).ToList();
        }

        public WfMasterRequestsSignature GetSignatureById(int masterRequestSignatureCode)
        {
            // Tracked, so the caller can change the signature and save it.
            return _context.WfMasterRequestsSignatures.Find(masterRequestSignatureCode);
        }

        /// <summary>
        /// The last signature already taken on the request.
        /// </summary>
        public WfMasterRequestsSignature GetPrevSignatureById(int masterRequestCode)
        {
            // The highest step among signatures with action taken, or null when nobody has signed
            // yet.
            return _context.WfMasterRequestsSignatures.AsNoTracking().Where(s => s.MasterRequestCode == masterRequestCode && s.Turn == (byte)WfTurns.SignatureActionTaken)
                .OrderByDescending(s => s.StepNumber).FirstOrDefault();
        }

        public bool CheckHaveAnySignatureDone(int masterRequestCode)
        {
            // Any signature with action taken makes this true, whatever the approval.
            return _context.WfMasterRequestsSignatures.Any(s => s.MasterRequestCode == masterRequestCode && s.Turn == (byte)WfTurns.SignatureActionTaken);
        }

        public int GetCountByUser(int userId, int requestType)
        {
            // Counts every request the user created for the type, canceled and refused ones
            // included.
            return _context.WfMasterRequests.Count(p => p.CreatedBy == userId && p.RequestTypeCode == requestType);
        }

        public List<WfMasterRequestsFile> GetMasterRequestsFile(int masterRequestCode)
        {
            return _context.WfMasterRequestsFiles.AsNoTracking().Where(f => f.MasterRequestCode == masterRequestCode).ToList();
        }

        public List<WfMasterRequestsCondition> GetMasterRequestsCondition(int masterRequestCode)
        {
            return _context.WfMasterRequestsConditions.AsNoTracking().Where(c => c.MasterRequestCode == masterRequestCode).ToList();
        }

        public void RemoveOldMasterRequestsFiles(int id)
        {
            // Loads and queues deletion of every file row of the request. The rows disappear on
            // the next save.
            _context.WfMasterRequestsFiles.RemoveRange(_context.WfMasterRequestsFiles.Where(f => f.MasterRequestCode == id));
        }

        /// <summary>
        /// True when a request canceling this one exists.
        /// </summary>
        public bool TrackCanceledExist(int masterRequestCode)
        {
            return _context.WfMasterRequests.Any(p => p.CancelRequestNumber == masterRequestCode);
        }

        public List<WfMasterRequest> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes)
        {
            // An empty list of codes returns an empty list.
            return _context.WfMasterRequests.AsNoTracking().Where(p => masterRequestCodes.Contains(p.MasterRequestCode)).ToList();
        }

        public IQueryable<WfMasterRequest> GetMasterRequestByRequestType(int requestType)
        {
            // Tracked and not yet run, so the caller can narrow it further.
            return _context.WfMasterRequests.Where(p => p.RequestTypeCode == requestType);
        }

        public List<WfMasterRequest> GetMasterRequestNumbersByRequestType(int requestType)
        {
            return _context.WfMasterRequests.AsNoTracking().Where(p => p.RequestTypeCode == requestType).ToList();
        }

        public void AddMasterRequestsFiles(ICollection<WfMasterRequestsFile> entity)
        {
            // The rows are added in the Added state as given, so each must already carry its
            // MasterRequestCode.
            _context.WfMasterRequestsFiles.AddRange(entity);
        }

        public void AddWfMasterRequestsConditions(ICollection<WfMasterRequestsCondition> entity)
        {
            _context.WfMasterRequestsConditions.AddRange(entity);
        }

        public void RemoveOldWfMasterRequestsCondition(int id)
        {
            _context.WfMasterRequestsConditions.RemoveRange(_context.WfMasterRequestsConditions.Where(c => c.MasterRequestCode == id));
        }

        public int GetSignatureStepNumber(long signatureCode)
        {
            // Returns 0 when no signature has that code.
            return _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestSignatureCode == signatureCode)
                .Select(s => s.StepNumber).FirstOrDefault();
        }

        public List<MasterRequestsSignatureFile> GetMasterRequestsSignatureFiles(int materRequestCode)
        {
            return _context.MasterRequestsSignatureFiles.AsNoTracking().Where(f => f.MasterRequestCode == materRequestCode).ToList();
        }

        public bool CheckHavePendingRequestByTrackId(int trackId, int requestTypeCode)
        {
            // Only requests of that type on that track that are still pending and not canceled
            // count.
            return Pending().Any(p => p.TrackCode == trackId && p.RequestTypeCode == requestTypeCode);
        }

        public List<int> GetEmployeesHavePendingRequest(int requestTypeCode)
        {
            // Requests without an employee are skipped, and each employee code appears once.
            return Pending().Where(p => p.RequestTypeCode == requestTypeCode && p.EmployeeCode != null)
                .Select(p => p.EmployeeCode.Value).Distinct().ToList();
        }

        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return Pending().Any(p => p.TrackCode == trackId);
        }

        /// <summary>
        /// Hands the signature over to the delegated user, recording who changed it, when, and the
        /// former signer.
        /// </summary>
        public void SaveMasterRequestSignatures(WfMasterRequestsSignature model, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode)
        {
            // Only the model's signature code is used. An unknown code changes nothing.
            var signature = _context.WfMasterRequestsSignatures.Find(model.MasterRequestSignatureCode);
            if (signature == null)
                return;
            signature.UserCode = delegatedUserCode;
            signature.ChangedBy = changedBy;
            signature.ChangeDate = changeDate;
            signature.OldUserCode = oldUserCode;
        }

        /// <summary>
        /// Signatures matching the filters (with their request and employee), for changing their
        /// signer; notActiveEmpsCheckBox keeps only those of inactive signers.
        /// </summary>
        public IQueryable<WfMasterRequestsSignature> GetMasterChangeRequestsSignatures(int? srchTurn, int? srchUserCode, int? requestType, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode,
         bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate, Func<IQueryable<WfMasterRequestsSignature>, IQueryable<WfMasterRequestsSignature>> includeFunc = null)
        {
            // The query stays tracked so the caller can change signers and save. includeFunc is
            // applied before the filters, and each filter applies only when its argument is given.
            var query = _context.WfMasterRequestsSignatures.Include(s => s.MasterRequestCodeNavigation).AsQueryable();
            if (includeFunc != null)
                query = includeFunc(query);
            if (srchTurn.HasValue)
                query = query.Where(s => s.Turn == srchTurn);
            if (srchUserCode.HasValue)
                query = query.Where(s => s.UserCode == srchUserCode);
            if (requestType.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.RequestTypeCode == requestType);
            if (srchEmployeeCode.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.EmployeeCode == srchEmployeeCode);
            if (!string.IsNullOrEmpty(srchDepartmentCode))
                query = query.Where(s => _context.Employees.Any(e => e.EmployeeCode == s.MasterRequestCodeNavigation.EmployeeCode && e.DepartmentCode == srchDepartmentCode));
            if (srchGeneralTypeCode.HasValue)
                query = query.Where(s => _context.Employees.Any(e => e.EmployeeCode == s.MasterRequestCodeNavigation.EmployeeCode && e.GeneralTypeCode == srchGeneralTypeCode));
            if (notActiveEmpsCheckBox)
                query = query.Where(s => _context.SecurityUsers.Any(u => u.SecurityUserCode == s.UserCode && !u.IsActive));
            if (srchFromDate.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.RequestDate >= srchFromDate.Value.Date);
            // The to-date covers its whole day: a to-date at 10:00 admits requests up to just
            // before the next midnight. The from-date starts at its midnight.
            if (srchToDate.HasValue)
                query = query.Where(s => s.MasterRequestCodeNavigation.RequestDate < srchToDate.Value.Date.AddDays(1));
            return query;
        }

        public void UpdateMasterRequestSignaturesForNotActiveEmps(WfMasterRequestsSignature model)
        {
            // Uses the same copy-or-mark update as UpdateMasterRequestSignature.
            UpdateMasterRequestSignature(model);
        }

        public void UpdateMasterRequest(WfMasterRequest request)
        {
            var stored = _context.WfMasterRequests.Find(request.MasterRequestCode);
            // When another instance with the same key is already tracked, the values are copied
            // onto it, because EF Core rejects tracking two. A missing row or the same instance is
            // marked Modified, which writes every column.
            if (stored == null || ReferenceEquals(stored, request))
            {
                _context.Entry(request).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(request);
        }

        public void UpdateMasterRequestSignature(WfMasterRequestsSignature signature)
        {
            var stored = _context.WfMasterRequestsSignatures.Find(signature.MasterRequestSignatureCode);
            // Follows the same rule as UpdateMasterRequest: values go onto a tracked instance when
            // one exists, otherwise the given signature is marked Modified.
            if (stored == null || ReferenceEquals(stored, signature))
            {
                _context.Entry(signature).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(signature);
        }

        /// <summary>
        /// The signatures after the given one's step on the same request.
        /// </summary>
        public List<WfMasterRequestsSignature> GetMasterRequestsSignaturesNext(WfMasterRequestsSignature model)
        {
            // Tracked and in ascending step order. The given signature's own step is excluded.
            return _context.WfMasterRequestsSignatures
                .Where(s => s.MasterRequestCode == model.MasterRequestCode && s.StepNumber > model.StepNumber)
                .OrderBy(s => s.StepNumber).ToList();
        }

        public bool ChackIfEmployeeHasPendingRequests(int employeeCode, int requestTypeCode)
        {
            // Counts only pending, not canceled requests of that type for the employee.
            return Pending().Any(p => p.EmployeeCode == employeeCode && p.RequestTypeCode == requestTypeCode);
        }

        public bool ChackIfEmployeeHasPendingRequestsForHireCandidateRequest(int foreignerUserCode, int requestTypeCode)
        {
            // Matches on ForeignerUserCode instead of the employee, with the same pending rule.
            return Pending().Any(p => p.ForeignerUserCode == foreignerUserCode && p.RequestTypeCode == requestTypeCode);
        }

        public IQueryable<WfMasterRequestsSignature> GetAllSignatures()
        {
            // The whole signature table, tracked and unfiltered, for the caller to compose.
            return _context.WfMasterRequestsSignatures;
        }

        public void Dispose()
        {
            // Leaves the context undisposed. Suppressing finalization is the only action taken.
            GC.SuppressFinalize(this);
        }
    }
}
