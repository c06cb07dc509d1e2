/*
 * Declares the time sheet request detail contract: a paged grid, asynchronous reads, asynchronous
 * add, edit and remove returning int, and a lookup of the data needed before saving for one
 * employee.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.FinancialRequests
{
    public interface ITimeSheetRequestDetailAppService : ILogData, ISendMailData
    {
        PagingResult<TimeSheetRequestDetailOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetById(int id);
        Task<WfMasterRequestDto> GetDetails(int id);
        /// <summary>
        /// This is the only synchronous read in the contract and returns the request without
        /// signatures.
        /// </summary>
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfMasterRequestDto model);
        Task<int> Edit(WfMasterRequestDto model);
        Task<int> Remove(int id, int actionBy);
        TimeSheetRequestRelatedDataForSaveDto GetRelatedDataForSave(int employeeCode);
    }
}
