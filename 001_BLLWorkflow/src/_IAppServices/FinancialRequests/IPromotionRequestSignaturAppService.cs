/*
 * Declares the promotion-request signature contract. It covers saving one signature, reading
 * signatures by id, per request or as a paged per-user grid, reading request history, and
 * approving several signatures at once. The two inherited interfaces add logging and mail members.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.FinancialRequests
{
    public interface IPromotionRequestSignaturAppService : ILogData, ISendMailData
    {
        int SaveSignature(PromotionRequestSignatureDto dto);
        PagingResult<PromotionRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);
        PromotionRequestSignatureDto GetSignatureById(long permissionRequestSignatureId);
        Task<List<PromotionRequestSignatureDto>> GetPromotionRequestSignatures(long id);
        List<PromotionRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        /// <summary>
        /// Receives the ids to approve together with a single RequestSignature value, not one value
        /// per id.
        /// </summary>
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);

    }
}
