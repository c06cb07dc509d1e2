/*
 * Declares purchases request access: paged search, master-request reads, entity writes, and
 * lookups of requests not yet consolidated and of details for given codes.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.PurchasesRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.PurchasesRequests
{
    public interface IPurchasesRequestRepo
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        /// <summary>
        /// The nullable code allows a call without naming one consolidated request.
        /// </summary>
        List<PurchasesRequest> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode);
        List<PurchasesRequestDetail> GetPurchasesRequestsDetails(List<int> purchasesRequestCodes);
        void Add(PurchasesRequest entity);
        void Edit(PurchasesRequest entity);
        void Remove(PurchasesRequest entity);
    }
}
