using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of the disclaimer (clearance) of a request, with the logging and mail context of
    /// ILogData and ISendMailData.
    /// </summary>
    public interface IDisclaimerSignaturesAppService : ILogData, ISendMailData
    {
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);
    }
}
