/*
 * Declares the new hire request contract. Besides listing, reads, save, remove and cancel, it
 * supplies data for building forms: preparation data before saving, signature preparation data,
 * request lookups, position conditions, keeping entries and document files.
 * OnboardingActuallyEmployee takes the request id, acting user and time, the same shape as
 * CancelRequest.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.RecruitRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface INewHireRequestAppService : ILogData, ISendMailData
    {

        PagingResult<NewHireRequestGridDto> GetAll(RequestSearchDto search);
        NewHireRequestDto GetById(int id);
        /// <summary>
        /// Unlike GetById, this detail read also takes the location code and the acting user.
        /// </summary>
        NewHireRequestDetailsDto GetDetails(int id, int locationCode, int actioBy);
        NewHireRequestDto GetWithOutSigById(int id);
        void SaveNewHireRequest(NewHireRequestDto newHireRequest, int actioBy, string countryCode);
        int Remove(int id, int actionBy);
        /// <summary>
        /// newHireRequestCode is nullable, like the code taken by the condition and keeping lookups
        /// below.
        /// </summary>
        List<NewHireRequestFilesDto> GetDocumentsFilesRead(int? newHireRequestCode, bool isForDetail);
        List<NewHireRequestConditionDto> GetNewHirePositionCondition(string positionCode, int? newHireRequestCode);
        List<KeepingDto> GetKeepingHireRequest(int? newHireRequestCode);
        void CancelRequest(int id, int actionBy, DateTime actionDate);
        NewHireRequestPrepareSaveDto GetNewHireRequestPrepareSave(int? id, int actioBy, byte locationCode);
        /// <summary>
        /// This is the only asynchronous member and needs both the request code and the signature
        /// code.
        /// </summary>
        Task<NewHireRequestSignaturePrepareSaveDto> GetNewHireRequestForSaveSignature(int newHireRequestCode, int newHireRequestSignatureCode);
        NewHireRequestLookupsDto GetRequestLookups();
        void OnboardingActuallyEmployee(int id, int actionBy, DateTime actionDate);

     }
}
