/*
 * Declares data access for consolidated purchases requests, which group other purchases requests
 * by code. Reads return WfMasterRequest wrappers, and writes take the ConslidatedPurchasesRequest
 * entity.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.PurchasesRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IConslidatedPurchasesRequestRepo
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        /// <summary>
        /// The nullable code allows a call without naming one consolidated request.
        /// </summary>
        List<WfMasterRequest> GetConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        bool GetHasPurchasesOrder(int conslidatedPurchasesRequestCode);
        void Add(ConslidatedPurchasesRequest entity);
        void Edit(ConslidatedPurchasesRequest entity);
        void Remove(ConslidatedPurchasesRequest entity);
        /// <summary>
        /// Links the purchases requests with the given codes to this consolidated entity.
        /// </summary>
        void SetPurchasesRequests(ConslidatedPurchasesRequest entity, List<int> purchasesRequestCodes);
        void UpdateHasPurchasesOrder(int id, bool hasPurchasesOrder);
    }
}
