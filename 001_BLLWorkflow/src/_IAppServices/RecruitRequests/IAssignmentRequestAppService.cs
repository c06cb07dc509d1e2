/*
 * Declares the assignment request contract: a paged grid, asynchronous reads, add, edit and
 * remove, and a synchronous read without signatures. It also returns a contract list and position
 * data fetched by section code.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface IAssignmentRequestAppService : ILogData, ISendMailData
    {
        PagingResult<AssignmentRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetById(int id);
        Task<WfMasterRequestDto> GetDetails(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfAssignmentRequestSaveDto dto);
        Task<int> Edit(WfAssignmentRequestSaveDto dto);
        Task<int> Remove(int id, int actionBy);
        List<ContractDto> GetAssignmentRequestContracts();
        /// <summary>
        /// Keyed by a string section code rather than a request id.
        /// </summary>
        AssignmentReqPositionRelatedDataDto GetPositionRelatedData(string sectionCode);
    }
}
