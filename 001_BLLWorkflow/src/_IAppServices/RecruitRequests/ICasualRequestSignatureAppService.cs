/*
 * Declares the casual request signature contract. It saves a signature with an int result, returns
 * a paged per-user grid, and reads signatures by long code or per request. Several signature ids
 * can be approved at once with one RequestSignature value.
 */
using BLL.Workflow._IAppServices.General;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
   public interface ICasualRequestSignatureAppService : ILogData, ISendMailData
    {
        int SaveSignature(CasualRequestSignatureDto dto);
        PagingResult<CasualRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        CasualRequestSignatureDto GetSignatureById(long CasualRequestSignatureCode);
        /// <summary>
        /// This is the only asynchronous read and returns every signature row for the request id.
        /// </summary>
        Task<List<CasualRequestSignatureDto>> GetCasualRequestSignature(long id);

         void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
