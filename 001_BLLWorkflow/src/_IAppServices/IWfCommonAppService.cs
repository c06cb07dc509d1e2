using Models.Workflow;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    /// <summary>
    /// Workflow functions shared by the request services and the AutoApprovalRequest job.
    /// </summary>
    public interface IWfCommonAppService
    {
        /// <summary>
        /// The signatures of one request type still waiting on their signer; isAutoApproval leaves
        /// out what auto-approval must not sign.
        /// </summary>
        List<NotificationRequestDto> GetPendingRequestSigLstByUser(int requestTypeId, bool isAutoApproval);
        int GetMonthsBetween(DateTime from, DateTime to);
    }
}
