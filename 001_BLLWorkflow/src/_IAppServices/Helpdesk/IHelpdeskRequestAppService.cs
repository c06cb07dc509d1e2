/*
 * Declares the helpdesk request contract on the shared master request DTO. It has a paged grid,
 * asynchronous reads, a synchronous read without signatures, and asynchronous add, edit and
 * remove. It adds a helpdesk type lookup list and asynchronous work item creation keyed by master
 * request code.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Helpdesk;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.Helpdesk
{
    public interface IHelpdeskRequestAppService : ILogData, ISendMailData
    {
       PagingResult<HelpdeskRequestGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetById(int id);
        Task<WfMasterRequestDto> GetDetails(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfMasterRequestDto dto);
        Task<int> Edit(WfMasterRequestDto dto);
        Task<int> Remove(int id, int actionBy);

        List<LookupDto> GetHelpdeskTypeList();
        Task<int> CreateWorkItemAsync(int masterRequestCode);
    }
}
