/*
 * Declares reading and rewriting of request signature assignments. Implementers also carry a
 * settable LogData property through ILogData.
 */
using Models.Workflow;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IChangeRequestsSignaturesAppService : ILogData
    {
        /// <summary>
        /// Every numeric filter and both dates are nullable. The department code and country are
        /// strings, and the inactive-employee checkbox is a plain bool.
        /// </summary>
        List<ChangeRequestsSignaturesDto> GetRequestSignatures(int? srchRequestTypeCode, int? srchTurn, int? srchUserCode, int? srchEmployeeCode, string srchDepartmentCode, int? srchGeneralTypeCode, bool notActiveEmpsCheckBox, string country, DateTime? srchFromDate, DateTime? srchToDate);
        int SaveRequestSignatures(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode, int delegatedUserCode, int changedBy, DateTime changeDate);
        int RefuseResignedEmpRequests(List<ChangeRequestsSignaturesDto> lstRequestSignatures, int requestTypeCode);
    }
}
