using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.FinancialRequests
{
    /// <summary>
    /// Signing of loan requests, with the logging and mail context of ILogData and ISendMailData.
    /// </summary>
    public interface ILoanRequestSignaturesAppService : ILogData, ISendMailData
    {
        void AutoApprovedSignature(List<long> signatureIdz, Models.Workflow.General.RequestSignature signature);
    }
}
