/*
 * Reads and signs workflow master requests held in a chosen branch's database. Each lookup and
 * SaveSignature take a branchId alongside the request or signature code. Results use fixed
 * workflow entity types.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IBranchMasterRequestRepo<TMasterRequest> : IDisposable
    {
        WfMasterRequest GetById(int masterRequestCode, int branchId);
        List<WfBranchMasterRequestsSignature> GetMasterRequestsSignatures(int id,int branchId);
        List<WfMasterRequest> GetRequestHistory(RequestSearchModel requestSearchModel);
        WfMasterRequestsSignature GetSignatureById(int masterRequestSignatureCode, int branchId);
        bool CheckHaveAnySignatureDone(int masterRequestCode, int branchId);
        List<WfBranchMasterRequestsSignature> GetRequestSignatureByClientUser(RequestSearchModel searchModel);
        /// <summary>
        /// Returns an int and hands back the following signature's id through nextSignId. The
        /// optional list of signature codes holds long values and defaults to null.
        /// </summary>
        int SaveSignature(WfMasterRequestsSignature entity, RequestType requestType, int branchId, out int nextSignId, List<long> masterRequestignatureCodes = null);
        WfMasterRequest GetRequestWithBusiness(int requestId, int branchId);
    }
}
