/*
 * A synchronous contract for signing, reading and history of requests, with one parameterless mail
 * call that can work only from state its implementation reads for itself.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    /// <summary>
    /// Signing of permission and mission requests, with the logging and mail context of ILogData
    /// and ISendMailData.
    /// </summary>
    public interface IPermissionRequestSignaturesAppService : ILogData, ISendMailData
    {
        int SaveSignature(PermissionRequestSignatureDto dto);
        PagingResult<PermissionRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        PermissionRequestSignatureDto GetSignatureById(long permissionRequestSignatureId);
        List<PermissionRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        void SendEmailToEmployeeAfterHrApproved();
        /// <summary>
        /// RequestSignature is written fully qualified because Models.Workflow.General is not among
        /// this file's usings, unlike the sibling contracts that import it.
        /// </summary>
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);
    }
}
