/*
 * Declares store transaction request access: paged search, master-request reads with or without
 * signatures, entity writes, and updating the issued quantities on a request's details.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Inventory;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.InventoryRequests
{
    public interface IStoreTransactionRequestRepo
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        StoreTransactionRequest GetStoreTransactionRequest(int masterRequestCode);
        void Add(StoreTransactionRequest entity);
        void Edit(StoreTransactionRequest entity);
        void Remove(StoreTransactionRequest entity);
        /// <summary>
        /// Takes the master request code and the detail rows that carry the quantities to record.
        /// </summary>
        void UpdateIssuedQuantities(int masterRequestCode, List<StoreTransactionRequestsDetail> details);
    }
}
