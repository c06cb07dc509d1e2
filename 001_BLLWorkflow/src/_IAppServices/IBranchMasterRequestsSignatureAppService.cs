/*
 * Contract for reading and saving master request signatures by branch. Most lookups pair a request
 * or signature code with a branchId, while the history and by-user queries take a
 * RequestSearchDto. The contract extends both ILogData and ISendMailData.
 */
using System.Collections.Generic;
using Models.Workflow;

namespace BLL.Workflow._IAppServices
{
    public interface IBranchMasterRequestsSignatureAppService : ILogData, ISendMailData
    {
        List<WfMasterRequestsSignatureDto> GetMasterRequestsSignatures(int id, int branchId, bool isMobile);

        WfMasterRequestDto GetRequestById(int masterRequestCode, int branchId);

        WfMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode, int branchId);

        List<WfMasterRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel);

        bool CheckHaveAnySignatureDone(int masterRequestCode, int branchId);

        List<WfMasterRequestsSignatureDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);

        int SaveSignature(WfMasterRequestsSignatureDto dto);

        WfMasterRequestDto GetRequestWithBusiness(int requestId, int branchId);
    }
}
