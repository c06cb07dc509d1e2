/*
 * Declares the contract for general master requests. It covers resolving request types and the
 * responsible employee, mapping delegation, security-user and employee records to EmployeeDto,
 * adding, editing and removing requests, and saving their signatures.
 */
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IMasterRequestsAppService : ILogData
    {
        WfRequestTypeDto GetRequestTypeById(int id);
        EmployeeDto GetEmployeeByUserType(int? employeeTypeId, int userType, int? userId);
        EmployeeDto MapFromEmpDelegation(EmpDelegation empDelegation);
        EmployeeDto MapFromSecurityUser(SecurityUser securityUser);
        EmployeeDto MapFromEmployee(Employee employee);
        WfMasterRequest Add(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = false);
        WfMasterRequest Edit(WfMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, bool cantAddOtherReqWhenHavePending = false);
        System.Threading.Tasks.Task Remove(WfMasterRequest entity, int actionBy);
        /// <summary>
        /// Both signature save methods return an employee list and also hand back mail recipients
        /// through an out list. The hierarchy and section codes default to empty strings, and
        /// assignmentCode defaults to null.
        /// </summary>
        List<EmployeeDto> SaveRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, int? assignmentCode = null, string hirarchyCode = "", string otherSectionCode = "");
        List<EmployeeDto> SaveRenewContractRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string hirarchyCode = "", string otherSectionCode = "");
        List<MasterRequestsConditionDto> GetMasterRequestsCondition(int? masterRequestCode);
    }
}
