/*
 * Declares reading and acting on master request signatures. It covers loading requests and
 * signatures, a paged per-user signature search, history, cancellation, saving and auto-approval,
 * and it carries LogData and SendMailData properties.
 */
using Models.Workflow;
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface IMasterRequestsSignatureAppService : ILogData, ISendMailData
    {
        WfMasterRequestDto GetRequestById(int masterRequestCode);

        WfMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode);

        Task<List<WfMasterRequestsSignatureDto>> GetMasterRequestsSignatures(int id, bool isMobile);

        List<WfMasterRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        PagingResult<WfMasterRequestsSignatureDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);

        void CancelRequest(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses);

        Task<int> SaveSignature(WfMasterRequestsSignatureDto dto);

        bool CheckHaveAnySignatureDone(int masterRequestCode);

        WfMasterRequestsSignatureDto GetPrevSignatureById(int masterRequestCode);
        /// <summary>
        /// Takes the acting user along with the request code.
        /// </summary>
        void RemoveAndAddSignatureByRequestCode(int masterRequestCode, int actionBy);
        List<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        /// <summary>
        /// Auto-approval takes a batch of signature ids as long values, a request type and one
        /// RequestSignature, and returns a Task with no result.
        /// </summary>
        Task AutoApprovedSignature(List<long> signatureIdz, int reqyestType, RequestSignature signature);
    }
}
