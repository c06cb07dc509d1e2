/*
 * Declares the new job request contract: a paged grid, asynchronous reads into a new-job output
 * DTO, and a synchronous read without signatures. It also covers removal, saving with an id that
 * defaults to 0, and condition rows for an optional master request code.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface INewJobRequestAppService : ILogData, ISendMailData
    {
        PagingResult<WfNewJobRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfNewJobRequestOutPutDto> GetById(int id);
        WfMasterRequestDto GetWithOutSigById(int id); 
        /// <summary>
        /// Returns the new-job output DTO, while GetDetails returns the shared master request DTO.
        /// </summary>
        Task<WfNewJobRequestOutPutDto> GetDetailsForNewJobFront(int id);
        Task<int> Remove(int id, int actionBy);
        Task<WfMasterRequestDto> GetDetails(int id);
        Task SaveNewJobRequest(WfNewJobRequestSaveDto masterRequest, long id = 0);
        List<NewJobRequestConditionDto> GetConditionRead(int? masterRequestCode);

    }
}
