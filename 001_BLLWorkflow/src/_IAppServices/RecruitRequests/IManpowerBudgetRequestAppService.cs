/*
 * Declares the manpower budget request contract: a paged grid, asynchronous reads, add, edit and
 * remove, and a synchronous read without signatures. It also returns position budget details for a
 * section, optionally tied to an existing master request.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface IManpowerBudgetRequestAppService : ILogData, ISendMailData
    {
        PagingResult<ManpowerBudgetRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetById(int id);
        Task<WfMasterRequestDto> GetDetails(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfManpowerBudgetRequestSaveDto dto);
        Task<int> Edit(WfManpowerBudgetRequestSaveDto dto);
        Task<int> Remove(int id, int actionBy);
        List<BudgetPositionDto> GetPositionBudgetDetails(string sectionCode, int? masterRequestCode);
   }
}
