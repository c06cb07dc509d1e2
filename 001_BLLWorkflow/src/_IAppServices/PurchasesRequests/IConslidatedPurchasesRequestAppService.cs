/*
 * Declares the consolidated purchases request contract, which inherits IMasterRequestsAppService
 * as well as the logging and mail interfaces. Add and Edit return an int and hand back an employee
 * list through an out parameter, so the caller gets that list alongside the result. Other members
 * read and list requests, report and set the purchase order flag, and remove.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.PurchasesRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.PurchasesRequests
{
    public interface IConslidatedPurchasesRequestAppService : IMasterRequestsAppService, ILogData, ISendMailData
    {
        PagingResult<ConslidatedPurchasesRequestOutPutGridDto> GetAll(RequestSearchDto search);
        /// <summary>
        /// conslidatedPurchasesRequestCode is nullable, so the listing can be called without one.
        /// </summary>
        List<WfMasterRequestDto> GetConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode);
        WfMasterRequestDto GetById(int id);
        WfMasterRequestDto GetDetails(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        bool GetHasPurchasesOrderForConslidatedPurchasesRequest(int conslidatedPurchasesRequestCode);
        int Add(WfConslidatedPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses);
        int Edit(WfConslidatedPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses);
        /// <summary>
        /// This Remove takes only the id, with no actionBy, unlike the purchases request contract.
        /// </summary>
        int Remove(int id);

        int UpdateHasPurchasesOrder(int id, bool hasPurchasesOrder);
    }
}
