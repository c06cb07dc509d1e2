using DAL.Workflow.Models;
using Models.Workflow;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    /// <summary>
    /// Check-ins made outside any project, and assigning them to a project afterwards.
    /// </summary>
    public interface IFingerprintsOutsideProjectAppService
    {
        FingerAreaLogInProjectDto GetById(int id);
        List<EmployeeFingerAreaPointgModel> GetEmployeeFingerprintsOutsideProject(int? employeeCode, DateTime? srchFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode, int? SrchFingerAreaCode);
        bool SaveFingerAreaLogInProjects(FingerAreaLogsModel dto, int actionBy);
    }
}
