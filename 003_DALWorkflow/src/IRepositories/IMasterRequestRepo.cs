/*
 * Declares the data-access contract for workflow master requests. It covers their signature
 * chains, attached files and conditions, and duplicate and pending checks. Query members mostly
 * return IQueryable, so filters, paging and ordering a caller adds still run as one deferred
 * query. Others return materialized lists or single entities. Writes go through Add, Edit, Remove
 * and the signature save and update members. The interface is IDisposable, so whoever creates an
 * instance disposes it.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    /// <summary>
    /// TMasterRequest is unconstrained, and many members are typed to WfMasterRequest or
    /// WfMasterRequestsSignature whatever TMasterRequest is bound to, so callers can get back both
    /// shapes from one repository.
    /// </summary>
    public interface IMasterRequestRepo<TMasterRequest> : IDisposable
    {
        IQueryable<TMasterRequest> GetAll(RequestSearchModel search);
        /// <summary>
        /// The predicate is an expression tree over WfMasterRequest, not TMasterRequest, so a LINQ
        /// provider can translate it into the store query instead of filtering in memory.
        /// </summary>
        IQueryable<TMasterRequest> GetAll(RequestSearchModel search, System.Linq.Expressions.Expression<Func<WfMasterRequest, bool>> predicate);
        IQueryable<TMasterRequest> GetAllByEmployee(RequestSearchModel search);

        /// <summary>
        /// Returns a composable WfMasterRequest query, whereas GetById below returns one
        /// materialized TMasterRequest for the same kind of id.
        /// </summary>
        IQueryable<WfMasterRequest> GetMasterRequestById(int id);
        int GetSignatureIdForNotificationFirstSign(int masterRequestCode);

        TMasterRequest GetById(int id);
        IQueryable<TMasterRequest> GetQueryableMasterRequestById(int id);
        IQueryable<TMasterRequest> GetMasterRequestWithOutSigById(int id);

        IQueryable<TMasterRequest> GetDetails(int id);

        /// <summary>
        /// The nullable master request code, employee code and date let a caller leave those out,
        /// and cantAddOtherReqWhenHavePending is false when not passed.
        /// </summary>
        bool ValidateDuplicateRequest(int? masterRequestCode, int requestTypeCode, int? employeeCode, DateTime? requestDate, bool cantAddOtherReqWhenHavePending = false);
        WfRequestType GetRequestTypeById(int id);
        void Add(TMasterRequest entity);
        void SetBaseRequestCanceled(int masterRequestCode);
        void Edit(TMasterRequest entity);
        void Remove(TMasterRequest entity);
        void SaveRequestSignatures(WfMasterRequest entity);
        /// <summary>
        /// Returns an int and also hands back a second id through the out parameter nextSignId,
        /// which every implementation must assign. masterRequestSignatureCodes may be omitted and
        /// then arrives as null.
        /// </summary>
        int SaveSignature(WfMasterRequestsSignature entity, RequestType requestType , out int nextSignId , List<int> masterRequestSignatureCodes = null);

        List<WfMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel);
        IQueryable<WfMasterRequestsSignature> GetMasterRequestSignaturesByUser(RequestSearchModel searchModel);
        /// <summary>
        /// Paged counterpart of GetMasterRequestSignaturesByUser for the same search model; it
        /// returns a PagingResult rather than a query the caller can keep composing.
        /// </summary>
        PagingResult<WfMasterRequestsSignature> GetPagingMasterRequestSignaturesByUser(RequestSearchModel searchModel);

        List<WfMasterRequestsSignature> GetMasterRequestsSignatures(int id);
        WfMasterRequestsSignature GetSignatureById(int masterRequestSignatureCode);
        WfMasterRequestsSignature GetPrevSignatureById(int masterRequestCode);
        bool CheckHaveAnySignatureDone(int masterRequestCode);
        int GetCountByUser(int userId, int requestType);
        List<WfMasterRequestsFile> GetMasterRequestsFile(int masterRequestCode);

        List<WfMasterRequestsCondition> GetMasterRequestsCondition(int masterRequestCode);

        void RemoveOldMasterRequestsFiles(int id);

        bool TrackCanceledExist(int masterRequestCode);
        List<WfMasterRequest> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes);

        IQueryable<WfMasterRequest> GetMasterRequestByRequestType(int requestType);

        List<WfMasterRequest> GetMasterRequestNumbersByRequestType(int requestType);
        void AddMasterRequestsFiles(ICollection<WfMasterRequestsFile> entity);

        void AddWfMasterRequestsConditions(ICollection<WfMasterRequestsCondition> entity);

        void RemoveOldWfMasterRequestsCondition(int id);
        int GetSignatureStepNumber(long signatureCode);
        List<MasterRequestsSignatureFile> GetMasterRequestsSignatureFiles(int materRequestCode);
        /// <summary>
        /// Overloaded: this form narrows the pending check by request type code, while the form
        /// below takes only the track id.
        /// </summary>
        bool CheckHavePendingRequestByTrackId(int trackId, int requestTypeCode);
        List<int> GetEmployeesHavePendingRequest(int requestTypeCode);
        bool CheckHavePendingRequestByTrackId(int trackId);
        /// <summary>
        /// The delegated user, the user making the change, its date and the previous user are all
        /// passed in, so the audit values come from the caller.
        /// </summary>
        void SaveMasterRequestSignatures(WfMasterRequestsSignature model, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode);
        /// <summary>
        /// Every filter is optional through a nullable or string parameter. includeFunc defaults to
        /// null; when given, it receives the signature query and returns a reshaped one.
        /// </summary>
        IQueryable<WfMasterRequestsSignature> GetMasterChangeRequestsSignatures(int? srchTurn, int? srchUserCode, int? requestType, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode,
         bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate, Func<IQueryable<WfMasterRequestsSignature>, IQueryable<WfMasterRequestsSignature>> includeFunc = null);
        void UpdateMasterRequestSignaturesForNotActiveEmps(WfMasterRequestsSignature model);

        void UpdateMasterRequest(WfMasterRequest request);

        void UpdateMasterRequestSignature(WfMasterRequestsSignature signature);

        List<WfMasterRequestsSignature> GetMasterRequestsSignaturesNext(WfMasterRequestsSignature model);
        bool ChackIfEmployeeHasPendingRequests(int employeeCode, int requestTypeCode);

        bool ChackIfEmployeeHasPendingRequestsForHireCandidateRequest(int foreignerUserCode, int requestTypeCode);
        /// <summary>
        /// Exposes all signatures as an unfiltered IQueryable, so any narrowing has to be composed
        /// by the caller before enumeration.
        /// </summary>
        IQueryable<WfMasterRequestsSignature> GetAllSignatures();
    }
}
