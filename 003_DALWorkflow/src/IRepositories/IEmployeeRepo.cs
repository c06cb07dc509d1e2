/*
 * Employee data contract for the workflow layer. It covers profile and info lookups and finding
 * the employee who must act on a request by user, section, hierarchy track or academic assignment.
 * It also gives attendance and overtime figures for a date and period, day-off and holiday checks,
 * salary figures, locations, and filtered employee lists for replacement, guarantor, contract
 * renewal and branch searches. Several lookups come in pairs, one plain and one taking a
 * connection string or branch id, so the same query can reach another database.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeRepo<TEmployee> : IDisposable
    {
        TEmployee GetById(int id);
        Employee GetByIdWithEmpExtend(int id);
        /// <summary>
        /// Only the employee id and user type are required; userId and both section-code parameters
        /// are optional.
        /// </summary>
        int? GetEmployeeType(int employeeId, int userType, int? userId = null, string hirarchyCode="",string otherSectionCode = "");
        /// <summary>
        /// Same lookup as GetEmployeeType but userId is required and the database is given by
        /// connection.
        /// </summary>
        int? GetEmployeeTypeForClient(int employeeId, int userType, int? userId, string connection);
        /// <summary>
        /// Adds an academic assignment code to the user-type lookup instead of section codes.
        /// </summary>
        int? GetEmployeeTypeAcadmicSection(int employeeId, int userType, int? userId, int assignmentCode);
        int? GetEmployeeTypeBySection(int userType, int? userId, string sectionCode,string connection);
        SecurityUser GetEmployeeTargetByUser(int? userId);
        /// <summary>
        /// Overload that differs only by an explicit connection string; GetEmployeeTargetByEmployee
        /// follows the same pattern.
        /// </summary>
        SecurityUser GetEmployeeTargetByUser(int? userId, string connection);
        Employee GetEmployeeTargetByEmployee(int? employeeTypeId);
        Employee GetEmployeeTargetByEmployee(int? employeeTypeId, string connection);
        EmployeeInfo GetEmployeeInfo(int employeeId, string connection);
        /// <summary>
        /// branchId is optional and defaults to 0 when omitted.
        /// </summary>
        EmployeeInfo GetEmployeeInfo(int employeeId, Languages LanguageId, int branchId = 0);
        /// <summary>
        /// The employee's data from the given database of the current branch.
        /// </summary>
        EmployeeInfo GetEmployeeInfo(int employeeId, Languages LanguageId, SharedKernel.Global.DatabaseType databaseType);
        string GetEmployeeGeneralTypeName(int generalTypeCode, Languages LanguageId);
        byte? GetEmployeeGeneralType(int employeeId);
        EmployeesExtend GetEmployeesExtend(int employeeId);
        DateTime? GetEmployeeHiringDate(int employeeId);
        bool? GetEmployeeGender(int employeeId);
        DateTime? GetEmployeeContractExpireDate(int employeeId);
        /// <summary>
        /// Returns a nullable bool and also hands back the HR status code through HrstatusCode.
        /// </summary>
        bool? CheckEmployeeHRActiveStatus(int employeeId, string country, out int HrstatusCode);
        List<Employee> GetEmployeesByReplacementEmployeeCode(List<int> rplacementEmployeeCode);
        string GetEmpInfoByVacReplacement(int? empCode, byte vacEmployeeReplacementType);
        /// <summary>
        /// The two bool flags come in the order mandatory then search-by-location.
        /// GetEmployeesGuarantor takes them in the reverse order, so positional arguments must not
        /// be copied between the two calls.
        /// </summary>
        List<Employee> GetEmployeesReplacement(EmployeeSearch employeeSearch, string country,bool isLocationMandatory,bool isSearchByLocation);
        List<Entities.Employee> GetEmployeesGuarantor(EmployeeSearch employeeSearch, string country,bool isByLocation,bool isLocationMandatory);
        /// <summary>
        /// Returns the location codes as bytes for one employee, given that employee's own location
        /// code.
        /// </summary>
        List<byte> GetEmpLocations(int empCode, byte empLocation,bool isLocationMandatory);
        List<byte> GetEmpLocationsByUserCode(int SecUserCode);
        List<SalaryItem> GetEmployeeSalaryDetails(int? empCode, Languages LanguageId);
        double? GetEmployeeStandardNet(int empCode);
        string GetEmpInfoByWFGuarantor(int? empCode, byte EmpGuarantorType);
        string GetEmployeeSectionCode(int employeeId);
        byte? GetEmployeeLocationCode(int employeeId);
        string GetEmployeePosition(int employeeId);
        /// <summary>
        /// Attendance members from here take an employee code, a date and a startPeriod value
        /// together.
        /// </summary>
        double GetEmployeeOverMinutes(int employeeCode, DateTime attendanceDate, int startPeriod);
        List<TimeAttendance> GetEmployeeAttendanceFromDate(int employeeCode, DateTime fromDate, int startPeriod);
        /// <summary>
        /// The permission request id is a long, unlike the int codes used elsewhere.
        /// </summary>
        TimeAttendance GetEmployeeAttendance(int employeeCode, DateTime requestDate, int startPeriod,long permissionReqId);
        string GetEmployeeShiftType(int employeeCode, DateTime attendanceDate, int startPeriod);
        int GetEmployeeAttendanceDaysCount(int employeeCode, DateTime fromDate, int startPeriod);
        EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime attendanceDate, int startPeriod);
        bool CheckDayOff(int employeeCode, DateTime overtimedate);
        bool CheckDayOffAttendance(int employeeCode, DateTime attendanceDate, int startPeriod);
        /// <summary>
        /// Overload of the section-based lookup without a connection string.
        /// </summary>
        int? GetEmployeeTypeBySection(int userType, int? userId, string sectionCode);
        /// <summary>
        /// Returns worked minutes and passes the actual in and out times back as strings through
        /// the out parameters.
        /// </summary>
        double GetEmployeeWorkMinutes(int employeeCode, DateTime attendanceDate, int startPeriod, out string acTimeIn, out string acTimeOut);
        Employee GetEmployeeName(int employeeId);
        /// <summary>
        /// Takes a user id and branch id rather than an employee id.
        /// </summary>
        Employee GetEmployeeName(int userId,int branchId);
        EmployeeInfo GetEmployeeInfoForPromotionRequest(int employeeId, Languages LanguageId);
        EmployeeInfo GetDetailsEmployee(int employeeCode, Languages LanguageId);
        byte? GetEmployeeLevelCode(int employeeCode);
        byte? GetEmployeeLevelCodeByUserId(int userId);
        List<Employee> GetEmployeesByCodes(List<int> employeeCodes);

        int? GetNationalityTypeForEmp(int employeeCode);
        string GetEmployeeCostCenter(int employeeId);
        /// <summary>
        /// This method and the day-off count return a nullable count for one employee between two
        /// dates.
        /// </summary>
        int? GetEmpHolidayCount(DateTime startDate, DateTime endDate, int employeeCode);
        int? GetEmpDayOffCount(DateTime startDate, DateTime endDate, int employeeCode);
        bool CheckDayOffByTimeSchedule(int employeeCode, DateTime overtimedate);
        EmployeeInfo GetHirarchyEmployeeInfo(int employeeId);
        List<Entities.Employee> GetEmployeesByHierarchy(EmployeeSearch empSearch, bool _isLocationMandatory);
        List<Entities.Employee> GetEmployeeWithCodeLst(List<int> employeeCodes);
        List<Entities.Employee> GetAll();
        /// <summary>
        /// Hierarchy form of GetEmployeeType: the route is given by a track model instead of
        /// section codes.
        /// </summary>
        int? GetEmployeeTypeByHirirarcyTrack(int employeeId, int userType, int? userId, HierarchyRequestTrackModel model);
        int GetNextEmployeeCode();
        IQueryable<Employee> GetEmployeesInSections(IEnumerable<string> selectedSections);
        double GetEmployeeBasicSalary(int empCode);
        /// <summary>
        /// Filters by one location code plus lists of location, division, department, section,
        /// position and level codes. The location and level lists hold nullable bytes.
        /// </summary>
        List<EmployeeInfo> GetEmployeesList(byte locationCode, List<byte?> locationCodeList, List<string> divisionCodeList, List<string> departmentCodeList, List<string> sectionCodeList, List<string> positionCodeList, List<byte?> levelCodeList, string country,bool _isLocationMandatory);
        /// <summary>
        /// The contract code and all four date bounds are nullable; country and userId are
        /// required.
        /// </summary>
        List<Models.EmployeeInfo> GetEmployeesRenewContract(byte? contractCode, DateTime? contractFromDate, DateTime? contractToDate, DateTime? contractExpireFromDate, DateTime? contractExpireToDate, string country, int userId);
        List<EmployeeInfo> GetEmployeesByBranchId(int branchId, string country, bool isLocationMandatory, EmployeeSearch search);
        List<EmployeeInfo> GetEmployeesIsActiveByBranchId(int branchId, string country, bool isLocationMandatory, EmployeeSearch search);
        /// <summary>
        /// Batch form of GetEmployeeOverTimeMinutes: one date and period applied to a list of
        /// employee ids.
        /// </summary>
        List<EmployeeOverTimeAttandace> GetEmployeeLstOverTimeMinutes(List<int> employeeIdz, DateTime requestDate, int startPeriod);
        List<Employee> GetEmpDataLst();
        /// <summary>
        /// Takes a new-hire request and returns an int rather than a bool.
        /// </summary>
        int EmployeeExists(Entities.RecruitRequests.WF_NewHireRequest request);
        IQueryable<Employee> GetAllQueryable();
    }
}
