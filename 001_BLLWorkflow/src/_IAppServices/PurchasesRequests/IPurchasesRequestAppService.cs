/*
 * Declares the purchases request contract, which also inherits IMasterRequestsAppService. It lists
 * requests for an optional consolidated request code and summarises detail lines across a set of
 * request codes. Add and Edit return an int and give back an employee list through an out
 * parameter.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.PurchasesRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.PurchasesRequests
{
   public  interface IPurchasesRequestAppService : IMasterRequestsAppService, ILogData, ISendMailData
    {
        PagingResult<PurchasesRequestOutPutGridDto> GetAll(RequestSearchDto search);
        WfMasterRequestDto GetById(int id);
        WfMasterRequestDto GetDetails(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        List<PurchasesRequestDto> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode);
        /// <summary>
        /// Takes many request codes at once and returns one combined list of detail DTOs.
        /// </summary>
        List<PurchasesRequestDetailDto> GetSummaryDetailsOfPurchasesRequests(List<int> purchasesRequestCodes);
        int Add(WfPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses);
        int Edit(WfPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses);
        int Remove(int id, int actionBy);
    }
}
