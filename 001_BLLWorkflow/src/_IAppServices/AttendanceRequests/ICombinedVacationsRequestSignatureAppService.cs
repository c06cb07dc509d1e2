using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    /// <summary>
    /// Signing of combined vacation requests, with the logging and mail context of ILogData and
    /// ISendMailData.
    /// </summary>
    public interface ICombinedVacationsRequestSignatureAppService : ILogData, ISendMailData
    {
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);
    }
}
