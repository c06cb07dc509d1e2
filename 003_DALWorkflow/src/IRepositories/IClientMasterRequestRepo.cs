/*
 * Repository contract for client-side workflow master requests of type TClientMasterRequest. It
 * searches requests, fetches them with or without signatures, and checks for duplicates and
 * allowed request dates. It also adds, edits, cancels and removes requests and manages their
 * signatures and attached files. The add, edit, remove, cancel and file-adding methods return a
 * string instead of void. The signature members use the fixed WfClientMasterRequestsSignature type
 * whatever the generic argument is.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IClientMasterRequestRepo<TClientMasterRequest> : IDisposable
    {
        List<TClientMasterRequest> GetAll(RequestSearchModel search);
        int GetSignatureIdForNotificationFirstSign(int masterRequestCode);
        TClientMasterRequest GetById(int id);
        TClientMasterRequest GetMasterRequestWithOutSigById(int id);
        /// <summary>
        /// The request code, employee code and date may be null; the trailing flag is optional and
        /// is false unless a caller passes it.
        /// </summary>
        bool ValidateDuplicateRequest(int? masterRequestCode, int requestTypeCode, int? employeeCode, DateTime? requestDate, bool cantAddOtherReqWhenHavePending = false);
        bool ValidateBeforeAndAfterRequestDate(DateTime? requestDateTime, int requestTypeCode);
        WfRequestType GetRequestTypeById(int id);
        string Add(TClientMasterRequest entity);
        /// <summary>
        /// Takes the concrete WfClientMasterRequest, not TClientMasterRequest, as do
        /// SaveRequestSignatures and the signature lookups.
        /// </summary>
        string AddCancelRequest(WfClientMasterRequest entity);
        string SetBaseRequestCanceled(int masterRequestCode);
        string Edit(TClientMasterRequest entity);
        string Remove(TClientMasterRequest entity);
        string SaveRequestSignatures(WfClientMasterRequest entity);
        /// <summary>
        /// Signature codes here are int, but GetSignatureById and GetSignatureStepNumber take long
        /// codes. Values must fit both when passed between them.
        /// </summary>
        int SaveSignature(WfClientMasterRequestsSignature entity, RequestType requestType, out int nextSignId, List<int> masterRequestSignatureCodes = null);
       
        List<WfClientMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel);
        List<WfClientMasterRequestsSignature> GetMasterRequestSignaturesByUser(RequestSearchModel searchModel);
        List<WfClientMasterRequestsSignature> GetMasterRequestsSignatures(int id);
        WfClientMasterRequestsSignature GetSignatureById(long masterRequestSignatureCode);
        bool CheckHaveAnySignatureDone(int masterRequestCode);
        int GetCountByUser(int userId, int requestType);
        List<WfClientMasterRequestsFile> GetMasterRequestsFile(int masterRequestCode);
        /// <summary>
        /// Returns nothing, so callers cannot tell from the result how many files were removed.
        /// </summary>
        void RemoveOldMasterRequestsFiles(int id);
        bool TrackCanceledExist(int masterRequestCode);
        List<WfClientMasterRequest> GetMasterRequestNumbersByIdz(List<int> masterRequestCodes);
        List<WfClientMasterRequest> GetMasterRequestNumbersByRequestType(int requestType);
        string AddMasterRequestsFiles(ICollection<WfClientMasterRequestsFile> entity);
        int GetSignatureStepNumber(long signatureCode);
        string CanceledRequest(int masterRequestCode, bool canceled);
       

    }
}
