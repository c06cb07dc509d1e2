/*
 * Works on master requests and their signature chains held in another branch's database. Each call
 * reaches that database through the connection string ConnectionManager gives for the branch id,
 * and runs SQL through DapperDataLayer with named parameters. The injected WorkflowContext is kept
 * only so Dispose can release it. Signature lists are stamped with the branch id they came from.
 * SaveSignature is the only writer: it reads the whole chain, applies the decision in memory, lets
 * SignatureChain.MoveOn advance the turns, then writes every signature row back, and writes the
 * request's department approval only when MoveOn reports one.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Master requests of another branch, read and signed over that branch's database.
    /// </summary>
    public class BranchMasterRequestRepo : IBranchMasterRequestRepo<WfMasterRequest>
    {
        /// <summary>
        /// No query uses this context; only Dispose touches it.
        /// </summary>
        private WorkflowContext _context;

        public BranchMasterRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The connection string is looked up again on every call, and every statement in this
        /// class goes through it.
        /// </summary>
        private static string Connection(int branchId)
        {
            return ConnectionManager.GetConnectionStringByBranch(branchId);
        }

        public WfMasterRequest GetById(int masterRequestCode, int branchId)
        {
            // FirstOrDefault gives null when the branch has no request with that code.
            return DapperDataLayer.Query<WfMasterRequest>(Connection(branchId),
                "SELECT * FROM WF_MasterRequests WHERE MasterRequestCode=@MasterRequestCode",
                new Dictionary<string, object> { { "MasterRequestCode", masterRequestCode } }).FirstOrDefault();
        }

        public List<WfBranchMasterRequestsSignature> GetMasterRequestsSignatures(int id, int branchId)
        {
            // Ordered by StepNumber so the chain comes back in signing order.
            var signatures = DapperDataLayer.Query<WfBranchMasterRequestsSignature>(Connection(branchId),
                "SELECT * FROM WF_MasterRequestsSignatures WHERE MasterRequestCode=@MasterRequestCode ORDER BY StepNumber",
                new Dictionary<string, object> { { "MasterRequestCode", id } }).ToList();
            // BranchId is set from the argument on every row, so each signature records which
            // branch database it was read from.
            signatures.ForEach(s => s.BranchId = branchId);
            return signatures;
        }

        /// <summary>
        /// The employee's requests in the searched branch, newest first.
        /// </summary>
        public List<WfMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel)
        {
            // A missing branch id falls back to 0, which is passed to ConnectionManager as is. A
            // null employee code or request type makes its @... IS NULL test true and removes that
            // filter. For example, giving only employee 15 returns that employee's requests of
            // every type, highest MasterRequestCode first.
            return DapperDataLayer.Query<WfMasterRequest>(Connection(requestSearchModel.SrchBranchId ?? 0),
                "SELECT * FROM WF_MasterRequests WHERE (@EmployeeCode IS NULL OR EmployeeCode=@EmployeeCode) AND (@RequestTypeId IS NULL OR RequestTypeId=@RequestTypeId) ORDER BY MasterRequestCode DESC",
                new Dictionary<string, object> { { "EmployeeCode", requestSearchModel.SrchEmployeeCode }, { "RequestTypeId", requestSearchModel.SrchRequestType } }).ToList();
        }

        public WfMasterRequestsSignature GetSignatureById(int masterRequestSignatureCode, int branchId)
        {
            // Null when the branch has no signature with that code.
            return DapperDataLayer.Query<WfMasterRequestsSignature>(Connection(branchId),
                "SELECT * FROM WF_MasterRequestsSignatures WHERE MasterRequestSignatureCode=@Code",
                new Dictionary<string, object> { { "Code", masterRequestSignatureCode } }).FirstOrDefault();
        }

        public bool CheckHaveAnySignatureDone(int masterRequestCode, int branchId)
        {
            // A signature counts as done when it has a SignatureDate, whatever its Turn. For
            // example, a count of 2 gives true and 0 gives false.
            return DapperDataLayer.Query<int>(Connection(branchId),
                "SELECT COUNT(1) FROM WF_MasterRequestsSignatures WHERE MasterRequestCode=@MasterRequestCode AND SignatureDate IS NOT NULL",
                new Dictionary<string, object> { { "MasterRequestCode", masterRequestCode } }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// The signatures pending for the user (Turn = 0) in the searched branch.
        /// </summary>
        public List<WfBranchMasterRequestsSignature> GetRequestSignatureByClientUser(RequestSearchModel searchModel)
        {
            // With no branch id, 0 is used both to pick the connection and as the BranchId stamped
            // on the results.
            int branchId = searchModel.SrchBranchId ?? 0;
            // A null UserId is compared as UserCode = NULL, which SQL never counts as true, so no
            // rows come back.
            var signatures = DapperDataLayer.Query<WfBranchMasterRequestsSignature>(Connection(branchId),
                "SELECT * FROM WF_MasterRequestsSignatures WHERE UserCode=@UserCode AND Turn=0 ORDER BY MasterRequestCode DESC",
                new Dictionary<string, object> { { "UserCode", searchModel.UserId } }).ToList();
            // The rows are stamped with the branch they came from, so the later signing calls can
            // target the same database.
            signatures.ForEach(s => s.BranchId = branchId);
            return signatures;
        }

        /// <summary>
        /// Stores the signer's decision (also on the other listed signatures of the request), moves
        /// the signature chain on (SignatureChain) and writes the chain back to the branch. Returns
        /// the user code of the next pending signer, 0 when none; nextSignId is that signer's
        /// signature, 0 when none.
        /// </summary>
        public int SaveSignature(WfMasterRequestsSignature entity, RequestType requestType, int branchId, out int nextSignId, List<long> masterRequestignatureCodes = null)
        {
            // Resolved once and reused for the read and for all the updates below.
            string connection = Connection(branchId);
            // The whole chain is loaded in step order because MoveOn is given every step, not only
            // the one being signed.
            var signatures = DapperDataLayer.Query<WfMasterRequestsSignature>(connection,
                "SELECT * FROM WF_MasterRequestsSignatures WHERE MasterRequestCode=@MasterRequestCode ORDER BY StepNumber",
                new Dictionary<string, object> { { "MasterRequestCode", entity.MasterRequestCode } }).ToList();
            // First throws when the signature is not part of this request's chain, and it does so
            // before anything is changed or written.
            var current = signatures.First(s => s.MasterRequestSignatureCode == entity.MasterRequestSignatureCode);
            // Takes the signer's own row plus any listed codes found in this same chain. Codes
            // that belong to other requests are never matched, because only this request's
            // signatures are searched.
            var signed = signatures.Where(s => s == current || (masterRequestignatureCodes != null && masterRequestignatureCodes.Contains(s.MasterRequestSignatureCode))).ToList();
            foreach (var signature in signed)
            {
                signature.Turn = (byte)WfTurns.SignatureActionTaken;
                signature.Approved = entity.Approved;
                // With no date supplied, the local time of the server running this code is stored.
                signature.SignatureDate = entity.SignatureDate ?? DateTime.Now;
                signature.SignatureComment = entity.SignatureComment;
            }

            // Stays null unless MoveOn reports a department approval through its callback, and
            // that decides whether the request row is updated below.
            byte? departmentApproval = null;
            // MoveOn is handed accessors and setters instead of a concrete type, so the client
            // repository calls it with its own signature class too. Its return value is taken as
            // the next signer's user code, with 0 meaning there is none.
            int nextUser = SignatureChain.MoveOn(signatures, current, entity.Approved, entity.SignatureComment,
                s => s.StepNumber, s => s.UserCode, s => s.Turn,
                (s, turn) => s.Turn = turn, (s, approved) => s.Approved = approved, (s, comment) => s.InverseComment = comment,
                approval => departmentApproval = approval);

            // Every row of the chain is written back, not only the signed ones, because MoveOn was
            // given setters for Turn, Approved and InverseComment on any step.
            foreach (var signature in signatures)
            {
                DapperDataLayer.Execute(connection,
                    "UPDATE WF_MasterRequestsSignatures SET Turn=@Turn, Approved=@Approved, SignatureDate=@SignatureDate, SignatureComment=@SignatureComment, InverseComment=@InverseComment WHERE MasterRequestSignatureCode=@Code",
                    new Dictionary<string, object>
                    {
                        { "Turn", signature.Turn },
                        { "Approved", signature.Approved },
                        { "SignatureDate", signature.SignatureDate },
                        { "SignatureComment", signature.SignatureComment },
                        { "InverseComment", signature.InverseComment },
                        { "Code", signature.MasterRequestSignatureCode }
                    });
            }
            // The request row is changed only when MoveOn passed an approval value to the
            // callback.
            if (departmentApproval.HasValue)
            {
                DapperDataLayer.Execute(connection, "UPDATE WF_MasterRequests SET DepartmentApproval=@DepartmentApproval WHERE MasterRequestCode=@MasterRequestCode",
                    new Dictionary<string, object> { { "DepartmentApproval", departmentApproval.Value }, { "MasterRequestCode", entity.MasterRequestCode } });
            }

            // nextSignId is the first signature still pending for nextUser. The nextUser != 0 test
            // stops a user code of 0 from matching anything, so nextUser 0 always gives nextSignId
            // 0.
            nextSignId = signatures.Where(s => s.Turn == (byte)WfTurns.SignaturePendingYourTurn && s.UserCode == nextUser && nextUser != 0)
                .Select(s => s.MasterRequestSignatureCode).FirstOrDefault();
            return nextUser;
        }

        public WfMasterRequest GetRequestWithBusiness(int requestId, int branchId)
        {
            // Returns the same row as GetById for the same code and branch.
            return GetById(requestId, branchId);
        }

        public void Dispose()
        {
            // A second call returns here because the first one sets the context to null.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
