/*
 * Declares the new hire request signature contract. Unlike the other signature contracts here, its
 * ids are int and its per-request signature list is synchronous. Its per-user call returns pages
 * of NewHireRequestDto.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface INewHireRequestSignatureAppService : ILogData, ISendMailData
    {
        int SaveSignature(NewHireRequestSignatureDto dto);
        PagingResult<NewHireRequestDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        NewHireRequestSignatureDto GetSignatureById(int newHireRequestSignatureCode);
        List<NewHireRequestSignatureDto> GetNewHireRequestSignature(int id);

        /// <summary>
        /// Signature ids arrive as long although the other members here use int codes.
        /// </summary>
        void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);

    }
}
