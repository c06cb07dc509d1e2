/*
 * Declares reading and acting on client master request signatures. It carries both a LogData and a
 * SendMailData property through its two base interfaces.
 */
using Models.Workflow;
using Models.Workflow.ClientRequests;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IClientMasterRequestsSignatureAppService : ILogData, ISendMailData
    {
        WfClientMasterRequestDto GetRequestById(int masterRequestCode);
        WfClientMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode);
        System.Threading.Tasks.Task<List<WfClientMasterRequestsSignatureDto>> GetMasterRequestsSignatures(int id);
        List<WfClientMasterRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);
        List<WfClientMasterRequestsSignatureDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        /// <summary>
        /// Cancellation returns nothing directly, and mail recipients come back only through the
        /// out list.
        /// </summary>
        void CancelRequest(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses);
        /// <summary>
        /// Saving a signature is asynchronous and yields an int.
        /// </summary>
        System.Threading.Tasks.Task<int> SaveSignature(WfClientMasterRequestsSignatureDto dto);
        bool CheckHaveAnySignatureDone(int masterRequestCode);
    }
}
