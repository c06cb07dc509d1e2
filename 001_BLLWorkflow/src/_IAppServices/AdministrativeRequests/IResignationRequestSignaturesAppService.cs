/*
 * A contract for resignation signatures in which save and automatic approval are awaitable tasks,
 * while lookup, paged grid and history stay synchronous; it also brings the ILogData and
 * ISendMailData members.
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
    /// Approver actions on resignation requests.
    /// </summary>
    public interface IResignationRequestSignaturesAppService : ILogData, ISendMailData
    {
        /// <summary>
        /// Returns Task&lt;int&gt; without an Async suffix, so callers must await it to get the
        /// number.
        /// </summary>
        Task<int> SaveSignature(ResignationRequestSignatureDto dto);
        PagingResult<ResignationRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        ResignationRequestSignatureDto GetSignatureById(int resignationRequestSignatureId);
        List<ResignationRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        Task AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
