/*
 * Declares the hire candidate request contract. Reads are synchronous and return a hire-candidate
 * output DTO, while Add and Edit take the shared master request DTO and only Remove is
 * asynchronous. Two lookups map a new employees request code to a section code and a list of job
 * position codes to user codes.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface IHireCandidateRequestAppService : ILogData, ISendMailData
    {

        PagingResult<HireCandidateRequestOutPutGridDto> GetAll(RequestSearchDto search);
        WfHireCandidateRequestOutPutDto GetById(int id);
        WfHireCandidateRequestOutPutDto GetDetails(int id);
        WfHireCandidateRequestOutPutDto GetWithOutSigById(int id);
        int Add(WfMasterRequestDto model);
        int Edit(WfMasterRequestDto model);
        Task<int> Remove(int id, int actionBy);
        string GetSectionCodeByNewEmployeesRequestCode(int newEmployeesRequestCode);
        List<int> GetForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList);
    }
}
