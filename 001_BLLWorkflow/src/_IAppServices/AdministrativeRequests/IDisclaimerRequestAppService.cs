using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Disclaimer (clearance) requests opened for another request.
    /// </summary>
    public interface IDisclaimerRequestAppService : ILogData, ISendMailData
    {
        /// <summary>
        /// Adds the disclaimer request with its signatures along the disclaimer track, without
        /// committing; returns the first signers to mail.
        /// </summary>
        List<EmployeeDto> SaveDisclaimerRequest(DisclaimerRequestDto dto, RequestType requestType);
    }
}
