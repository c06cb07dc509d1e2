using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of air ticket requests, with the logging and mail context of ILogData and
    /// ISendMailData.
    /// </summary>
    public interface IAirTicketRequestSignaturesAppService : ILogData, ISendMailData
    {
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);
    }
}
