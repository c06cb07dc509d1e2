/*
 * A contract whose members are all synchronous: a save that returns an int, a paged grid per user,
 * a lookup by long id, two history reads, and automatic approval of a batch of signature ids.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.General;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    /// <summary>
    /// Signing of fingerprint requests, with the logging and mail context of ILogData and
    /// ISendMailData.
    /// </summary>
    public interface IFingerPrintRequestSignaturesAppService : ILogData, ISendMailData
    {
        int SaveSignature(FingerPrintRequestSignatureDto dto);
        PagingResult<FingerPrintRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto searchDto);
        FingerPrintRequestSignatureDto GetSignatureById(long fingerPrintRequestSignatureId);
        List<FingerPrintRequestDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        /// <summary>
        /// Returns void, so a caller cannot await it the way it can await the penalty version.
        /// </summary>
        void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
