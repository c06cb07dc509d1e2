/*
 * Declares the rehire employee request contract: a paged grid, an asynchronous read, save
 * returning int, and remove. It adds an employee information lookup by employee code and a
 * sign-view detail read that needs both a signature id and a request id. GetDetails stays
 * synchronous.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
   public interface IRehireEmployeeRequestAppService : ILogData, ISendMailData
    {
        PagingResult<RehireEmployeeRequestGridDto> GetAll(RequestSearchDto search);
        Task<WfRehireEmployeeRequestOutPutDto> GetById(int id); 
        Task<int> SaveRehireEmployeeRequest(WfRehireEmployeeRequestSaveDto model);
        Task<int> Remove(int id, int actionBy);
        EmployeeRehireRequestDto GetEmployeeInfoForRehireRequest(int employeeCode);
        Task<RehireEmployeeRequestCustomDetailsSignDto> GetRehireEmployeeRequestDetailsForSign(int signId, int requestId);
        RehireEmployeeRequestDetailsDto GetDetails(int id);
    }
}
