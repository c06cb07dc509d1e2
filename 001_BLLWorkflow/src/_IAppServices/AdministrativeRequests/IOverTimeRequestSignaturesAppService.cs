/*
 * A contract only, which pairs reads (a paged grid per user, a single signature, history lists)
 * with writes, and adds the ILogData and ISendMailData members; implementers must supply every
 * member.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Approver actions on overtime requests and the final-approval chain.
    /// </summary>
    public interface IOverTimeRequestSignaturesAppService : ILogData, ISendMailData
    {
        void FixSaveFinalOverTime();
        int SaveSignature(OverTimeRequestSignatureDto dto);
        PagingResult<OverTimeRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        OverTimeRequestSignatureDto GetSignatureById(long overTimeRequestSignatureId);
        List<OverTimeRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        /// <summary>
        /// Takes the entity, not a DTO. C# requires every implementation to assign both out lists
        /// before it returns normally, so callers always receive them set.
        /// </summary>
        List<EmployeeDto> SaveOverTimeRequestFinalSignatures(OverTimeRequest entity, out List<EmployeeDto> lstMailAddresses, out List<int> userIdzFinal);
        void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
