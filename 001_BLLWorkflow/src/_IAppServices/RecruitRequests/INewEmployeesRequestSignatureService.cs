/*
 * Declares the new employees request signature contract. It saves a signature with an int result,
 * returns a paged per-user list, reads one signature by long code, and lists signatures per
 * request asynchronously. Signature ids can be approved in bulk with one RequestSignature value.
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
   public interface INewEmployeesRequestSignatureService : ILogData, ISendMailData
    {
        int SaveSignature(NewEmployeesRequestSignatureDto dto);
        /// <summary>
        /// Named GetRequestByUser here, where the other signature contracts use
        /// GetRequestSignaturesByUser.
        /// </summary>
        PagingResult<NewEmployeesRequestSignatureGridDto> GetRequestByUser(RequestSearchDto searchDto);
        NewEmployeesRequestSignatureDto GetSignatureById(long newEmployeesRequestSignatureCode);
        Task<List<NewEmployeesRequestSignatureDto>> GetNewEmployeesRequestSignature(long id);

        void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);

    }
}
