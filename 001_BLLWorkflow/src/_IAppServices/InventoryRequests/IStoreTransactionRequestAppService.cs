/*
 * Declares the store transaction request contract, with synchronous reads, add and edit, where
 * only Remove returns a Task. The paged search takes RequestSearchModel from the data layer
 * instead of RequestSearchDto. Further members expose an employee's track for a request type, the
 * request's signatures, and closing a request. A store user's signature is saved together with its
 * transaction detail lines.
 */
using BLL.Workflow._IAppServices.General;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.InventoryRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.InventoryRequests
{
    public interface IStoreTransactionRequestAppService : ILogData, ISendMailData
    {
        PagingResult<WfMasterRequestDto> GetAll(RequestSearchModel search);
        WfMasterRequestDto GetById(int id);
        WfMasterRequestDto GetDetails(int id);
        /// <summary>
        /// Task is written fully qualified because this file has no using for
        /// System.Threading.Tasks.
        /// </summary>
        System.Threading.Tasks.Task<int> Remove(int id, int actionBy);
        WfTrackDto GetEmployeeTrack(int employeeId, int requestTypeId);
        WfMasterRequestDto GetWithOutSigById(int id);
        int Add(WfStoreTransactionRequestSaveDto dto);
        int Edit(WfStoreTransactionRequestSaveDto dto);

        List<WfMasterRequestsSignatureDto> GetMasterRequestsSignatures(int id);
        int CloseRequest(int masterRequestCode);
        /// <summary>
        /// The detail list is passed alongside the signature DTO, not inside it.
        /// </summary>
        int SaveStoreUserSignature(WfMasterRequestsSignatureDto model, List<StoreTransactionRequestsDetailsDto> StoreTransactionDetail);
    }
}
