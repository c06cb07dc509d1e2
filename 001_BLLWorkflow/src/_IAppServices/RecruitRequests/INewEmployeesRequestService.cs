/*
 * Declares the new employees request contract, keyed by long ids. It covers listing, reads, save
 * with the acting user passed apart from the DTO, removal and cancellation. Employment status is
 * tracked through a change call, a current status read and a status history. Other members find
 * users by group and load branch staff replacement data.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface INewEmployeesRequestService : ILogData, ISendMailData
    {

        PagingResult<NewEmployeeRequestGridDto> GetAll(RequestSearchDto search);
        NewEmployeesRequestDto GetById(long id);
        NewEmployeesRequestDto GetDetails(long id);
         NewEmployeesRequestDto GetWithOutSigById(long id);
        void SaveNewEmployeesRequest(NewEmployeesRequestDto newEmployeesRequest, long id, int actioBy);
        /// <summary>
        /// groupCode is nullable, so the lookup can run with only location and user codes.
        /// </summary>
        List<SecurityUserDto> FindUsersByGroup(int locationCode, int userCode, int? groupCode);

        Task<int> Remove(long id, int actionBy);
        void CancelRequest(long id, int actionBy, DateTime actionDate);
        BranchStaffReplacementDataDto GetBranchStaffReplacementData(BranchStaffReplacementDataSearchDto search);
        void ChangeEmployemntStatus(NewEmployeesRequestStatusDto dto);
        /// <summary>
        /// Takes an int requestId and the current status code, while the reads above use long ids.
        /// </summary>
        NewEmployeesRequestStatusDto GetNewEmployeesRequestStatus(int requestId,int CurrentStatusCode);
        List<NewEmployeesRequestEmploymentStatusHistoryDto> GetNewEmployeesRequestEmploymentStatusHistory(int requestId);
    }
}
