/*
 * Declares the casual request contract, which works on CasualRequestDto rather than the shared
 * master request DTO. Besides reads, save, remove and cancel, it offers two lookups keyed by
 * security user and location code, and the second also takes a request code.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface ICasualRequestAppService : ILogData, ISendMailData
    {
        PagingResult<CasualRequestGridDto> GetAll(RequestSearchDto search);
        CasualRequestDto GetById(int id);
        CasualRequestDto GetDetails(int id);
        CasualRequestDto GetWithOutSigById(int id);
        /// <summary>
        /// The id and acting user are passed separately from the DTO, and nothing is returned.
        /// </summary>
        void SaveCasualRequest(CasualRequestDto newEmployeesRequest, int id, int actioBy);
        int Remove(int id, int actionBy);
        void CancelRequest(int id, int actionBy, DateTime actionDate);
        SectionPositionAndBudgetCustom GetSectionAndPositionsAndBuget(int SecurityUser, byte locationCode);
        CasualRequestAndSectionPositionSecurityUsersCustom GetCasualRequestAndSectionPositionSecurityUsers(int SecurityUser, byte locationCode, int requestCode);
    }
}
