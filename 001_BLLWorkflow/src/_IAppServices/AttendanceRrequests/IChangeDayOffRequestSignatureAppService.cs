using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.General;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRrequests
{
    /// <summary>
    /// Signing of change day off requests, with the logging and mail context of ILogData and
    /// ISendMailData.
    /// </summary>
    public interface IChangeDayOffRequestSignatureAppService : ILogData, ISendMailData
    {
        List<ChangeDayoffRequestSignatureDto> GetRequestHistory(RequestSearchDto requestSearchDto);
        IList<EmployeeRequestHistoryDto> GetRequestHistoryForEmployee(RequestSearchDto requestSearchDto);
        List<ChangeDayoffRequestSignatureGridDto> GetRequestSignaturesByUser(RequestSearchDto search);
        ChangeDayoffRequestSignatureDto GetSignatureById(long changeDayOffSignatureId);
        int SaveSignature(ChangeDayoffRequestSignatureDto dto);
        void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature);
    }
}
