/*
 * Declares a disposable repository for finger area logs: saving a log model, reading one by id,
 * and searching employee fingerprints with optional nullable filters.
 */
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AttendanceRrequests
{
    public interface IFingerprintsOutsideProjectRepo : IDisposable
    {
        bool SaveFingerAreaLogInProjects(FingerAreaLogsModel fingerAreaLogs);
        FingerAreaLogsModel GetById(int id);
        List<EmployeeFingerAreaPointgModel> GetEmployeeFingerprintsOutsideProject(int? employeeCode, DateTime? srchFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode, int? SrchFingerAreaCode);
    }
}
