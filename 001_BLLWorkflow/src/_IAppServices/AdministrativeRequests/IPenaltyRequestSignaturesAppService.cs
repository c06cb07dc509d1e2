/*
 * A contract that mixes synchronous reads with awaitable writes: SaveSignatureAsync and
 * AutoApprovedSignature return tasks, and the caller must await them before the work is done,
 * while the history, grid and lookup calls return at once.
 */
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Approver actions on penalty requests.
    /// </summary>
    public interface IPenaltyRequestSignaturesAppService : ILogData, ISendMailData
    {
        List<PenaltyRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        PagingResult<PenaltyRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        /// <summary>
        /// Looks a signature up by an int code, where the overtime and fingerprint contracts use
        /// long ids.
        /// </summary>
        PenaltyRequestSignatureDto GetSignatureById(int PenaltyRequestSignatureCode);
        Task<int> SaveSignatureAsync(PenaltyRequestSignatureDto dto);
        decimal GetPenalitesDaysCountPerMonth(int employeeCode, int penaltyRequestCode);
        Task AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
