/*
 * Declares the service contract for client master requests. It covers resolving a request type and
 * the responsible employee, mapping delegation, security-user and employee records to EmployeeDto,
 * and adding, editing or removing requests with their signatures.
 */
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.ClientRequests;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IClientMasterRequestsAppService : ILogData
    {
        WfRequestTypeDto GetRequestTypeById(int id);
        EmployeeDto GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId);
        EmployeeDto MapFromEmpDelegation(EmpDelegation empDelegation);
        EmployeeDto MapFromSecurityUser(SecurityUser securityUser);
        EmployeeDto MapFromEmployee(Employee employee);
        /// <summary>
        /// Add and Edit return the entity and hand back mail recipients through an out list. The
        /// pending-request flag defaults to false when omitted.
        /// </summary>
        WfClientMasterRequest Add(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, string sectionCode, bool cantAddOtherReqWhenHavePending = false);
        WfClientMasterRequest Edit(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, string sectionCode, bool cantAddOtherReqWhenHavePending = false);
        System.Threading.Tasks.Task Remove(WfClientMasterRequest entity, int actionBy);
        void SaveRequestSignatures(WfClientMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses);
    }
}
