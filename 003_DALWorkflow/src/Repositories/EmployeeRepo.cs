/*
 * Reads employee, security user and attendance data for the workflow along two paths: EF Core
 * queries on the injected WorkflowContext, and raw SQL through DapperDataLayer or Dapper against
 * another branch's connection string or the configured one. Signer lookups share one order: the
 * given user wins when it already has the requested user type, otherwise the first active user of
 * that type in a section is taken. Both paths turn Employee rows into EmployeeInfo through ToInfo
 * and SetNames, so they fill the same fields. Every attendance read goes through Attendance, which
 * opens and disposes its own connection. The context is the only shared state, and Dispose
 * releases it.
 */
using Dapper;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Employees of the branch, the users that sign for them, and their attendance (TimeAttendance,
    /// read where ReadTimeAttandancePayRoll points) and salary.
    /// </summary>
    public class EmployeeRepo : IEmployeeRepo<Employee>
    {
        /// <summary>
        /// Shared by every EF query in the class; it is not readonly so that Dispose can clear it
        /// and make a second Dispose call return early.
        /// </summary>
        private WorkflowContext _context;

        public EmployeeRepo(WorkflowContext context)
        {
            _context = context;
        }

        #region Employee

        public Employee GetById(int id)
        {
            // Find looks up by primary key and returns an instance the context already tracks
            // without querying; the result is tracked, so changes to it can be saved through this
            // context.
            return _context.Employees.Find(id);
        }

        public Employee GetByIdWithEmpExtend(int id)
        {
            // Tracked read that loads the EmployeesExtend navigation in the same query; it matches
            // on EmployeeCode rather than using the key lookup of GetById, and gives null when no
            // employee has the code.
            return _context.Employees.Include(e => e.EmployeesExtend).FirstOrDefault(e => e.EmployeeCode == id);
        }

        public EmployeesExtend GetEmployeesExtend(int employeeId)
        {
            // Untracked copy of the extension row, null when the employee has none.
            return _context.EmployeesExtends.AsNoTracking().FirstOrDefault(e => e.EmployeeCode == employeeId);
        }

        public byte? GetEmployeeGeneralType(int employeeId)
        {
            // The cast to byte? makes a missing employee come back as null instead of the 0 a
            // plain byte projection would give.
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => (byte?)e.GeneralTypeCode).FirstOrDefault();
        }

        public string GetEmployeeGeneralTypeName(int generalTypeCode, Languages LanguageId)
        {
            // Only the column name is switched by language and pasted into the SQL; the type code
            // travels as a parameter. Null when no row matches.
            return DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
                (LanguageId == Languages.Arabic ? "SELECT Arabic_Name" : "SELECT Name") + " FROM GeneralTypes WHERE GeneralTypeCode=@GeneralTypeCode",
                new Dictionary<string, object> { { "GeneralTypeCode", generalTypeCode } }).FirstOrDefault();
        }

        public DateTime? GetEmployeeHiringDate(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.HiringDate).FirstOrDefault();
        }

        public bool? GetEmployeeGender(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.Sex).FirstOrDefault();
        }

        public DateTime? GetEmployeeContractExpireDate(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.ContractExpireDate).FirstOrDefault();
        }

        /// <summary>
        /// Whether the employee is active in HR; HrstatusCode is the stored HR status (0 when none).
        /// Null when the employee does not exist.
        /// </summary>
        public bool? CheckEmployeeHRActiveStatus(int employeeId, string country, out int HrstatusCode)
        {
            // Projects just the two columns, so no full Employee is materialized or tracked.
            var employee = _context.Employees.AsNoTracking().Where(e => e.EmployeeCode == employeeId)
                .Select(e => new { e.IsActive, e.HrStatusCode }).FirstOrDefault();
            // A missing employee sets the out value to 0 and returns null, so the return value has
            // to be checked before HrstatusCode means anything.
            HrstatusCode = employee?.HrStatusCode ?? 0;
            return employee?.IsActive;
        }

        public List<Employee> GetEmployeesByReplacementEmployeeCode(List<int> rplacementEmployeeCode)
        {
            // Contains becomes an IN list in SQL; an empty list yields an empty result.
            return _context.Employees.AsNoTracking().Where(e => rplacementEmployeeCode.Contains(e.EmployeeCode)).ToList();
        }

        /// <summary>
        /// Code and name of the vacation replacement employee, empty when none.
        /// </summary>
        public string GetEmpInfoByVacReplacement(int? empCode, byte vacEmployeeReplacementType)
        {
            // Shares EmployeeCodeAndName with the guarantor lookup, so both return the same text
            // format.
            return EmployeeCodeAndName(empCode);
        }

        public string GetEmpInfoByWFGuarantor(int? empCode, byte EmpGuarantorType)
        {
            return EmployeeCodeAndName(empCode);
        }

        private string EmployeeCodeAndName(int? empCode)
        {
            // Empty is returned both for a null code and for a code with no employee, so callers
            // cannot tell the two apart.
            if (!empCode.HasValue)
                return string.Empty;
            var employee = _context.Employees.AsNoTracking().FirstOrDefault(e => e.EmployeeCode == empCode);
            if (employee == null)
                return string.Empty;
            // For example code 15 with Arabic as the current language gives "15 - " followed by
            // Arabic_Name; any other language uses Name.
            return $"{employee.EmployeeCode} - {(AppConfiguration.CurrentLanguage == Languages.Arabic ? employee.Arabic_Name : employee.Name)}";
        }

        /// <summary>
        /// Active employees that can replace the searched employee: other employees of the same
        /// location when the location is mandatory or searched by.
        /// </summary>
        public List<Employee> GetEmployeesReplacement(EmployeeSearch employeeSearch, string country, bool isLocationMandatory, bool isSearchByLocation)
        {
            // Location filtering is on when either flag is true, and even then only applies if the
            // search carries a location code.
            return SearchEmployees(employeeSearch, isLocationMandatory || isSearchByLocation).ToList();
        }

        public List<Employee> GetEmployeesGuarantor(EmployeeSearch employeeSearch, string country, bool isByLocation, bool isLocationMandatory)
        {
            return SearchEmployees(employeeSearch, isLocationMandatory || isByLocation).ToList();
        }

        /// <summary>
        /// Builds the one query shared by the replacement and guarantor searches; each filter is
        /// added only when its search field is set, so a search with no fields set returns all
        /// active employees.
        /// </summary>
        private IQueryable<Employee> SearchEmployees(EmployeeSearch search, bool byLocation)
        {
            var query = _context.Employees.AsNoTracking().Where(e => e.IsActive);
            if (search.SrchEmployeeCode.HasValue)
                query = query.Where(e => e.EmployeeCode != search.SrchEmployeeCode);
            if (!string.IsNullOrEmpty(search.SrchName))
                query = query.Where(e => e.Name.Contains(search.SrchName) || e.Arabic_Name.Contains(search.SrchName));
            if (!string.IsNullOrEmpty(search.SrchSectionCode))
                query = query.Where(e => e.SectionCode == search.SrchSectionCode);
            if (!string.IsNullOrEmpty(search.SrchDepartmentCode))
                query = query.Where(e => e.DepartmentCode == search.SrchDepartmentCode);
            if (byLocation && search.SrchLocationCode.HasValue)
                query = query.Where(e => e.LocationCode == search.SrchLocationCode);
            // Ordering by code gives callers a stable list order.
            return query.OrderBy(e => e.EmployeeCode);
        }

        /// <summary>
        /// The locations the employee may use: only the employee's own when the location is
        /// mandatory, otherwise every location of the branch.
        /// </summary>
        public List<byte> GetEmpLocations(int empCode, byte empLocation, bool isLocationMandatory)
        {
            // The passed location is returned as is, without checking it against the employee.
            if (isLocationMandatory)
                return new List<byte> { empLocation };
            // The distinct non-null location codes of all employees serve as the branch's
            // locations; the null filter is needed before reading Value in the projection.
            return _context.Employees.Where(e => e.LocationCode != null).Select(e => e.LocationCode.Value).Distinct().ToList();
        }

        public List<byte> GetEmpLocationsByUserCode(int SecUserCode)
        {
            // The location is reached through the user's employee; a user without an employee
            // location gives an empty list.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == SecUserCode && u.EmployeeCodeNavigation.LocationCode != null)
                .Select(u => u.EmployeeCodeNavigation.LocationCode.Value).ToList();
        }

        /// <summary>
        /// Like the other single-column getters here, projects one column so only that value is
        /// fetched; a missing employee yields null.
        /// </summary>
        public string GetEmployeeSectionCode(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.SectionCode).FirstOrDefault();
        }

        public byte? GetEmployeeLocationCode(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.LocationCode).FirstOrDefault();
        }

        public string GetEmployeePosition(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.PositionCode).FirstOrDefault();
        }

        public Employee GetEmployeeName(int employeeId)
        {
            // Untracked full row despite the name; callers take the name fields from it.
            return _context.Employees.AsNoTracking().FirstOrDefault(e => e.EmployeeCode == employeeId);
        }

        /// <summary>
        /// The employee of the user, read from the branch's database.
        /// </summary>
        public Employee GetEmployeeName(int userId, int branchId)
        {
            // Reads from the database chosen by branchId, not from the context; null when the user
            // has no linked employee.
            return DapperDataLayer.Query<Employee>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT e.* FROM Employees e INNER JOIN SecurityUser u ON u.EmployeeCode = e.EmployeeCode WHERE u.SecurityUserCode=@UserId",
                new Dictionary<string, object> { { "UserId", userId } }).FirstOrDefault();
        }

        public byte? GetEmployeeLevelCode(int employeeCode)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeCode).Select(e => e.LevelCode).FirstOrDefault();
        }

        public byte? GetEmployeeLevelCodeByUserId(int userId)
        {
            // A user without an employee or a level gives null.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == userId).Select(u => u.EmployeeCodeNavigation.LevelCode).FirstOrDefault();
        }

        public List<Employee> GetEmployeesByCodes(List<int> employeeCodes)
        {
            // Untracked rows for the codes that exist; unknown codes are skipped and no order is
            // imposed.
            return _context.Employees.AsNoTracking().Where(e => employeeCodes.Contains(e.EmployeeCode)).ToList();
        }

        public int? GetNationalityTypeForEmp(int employeeCode)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeCode).Select(e => e.NationalityType).FirstOrDefault();
        }

        public string GetEmployeeCostCenter(int employeeId)
        {
            return _context.Employees.Where(e => e.EmployeeCode == employeeId).Select(e => e.CostCenterCode).FirstOrDefault();
        }

        /// <summary>
        /// Active employees whose hierarchy code starts with the searched section's.
        /// </summary>
        public List<Employee> GetEmployeesByHierarchy(EmployeeSearch empSearch, bool _isLocationMandatory)
        {
            var query = _context.Employees.AsNoTracking().Where(e => e.IsActive);
            if (!string.IsNullOrEmpty(empSearch.SrchSectionCode))
                query = query.Where(e => e.HirarchyCode.StartsWith(empSearch.SrchSectionCode));
            if (_isLocationMandatory && empSearch.SrchLocationCode.HasValue)
                query = query.Where(e => e.LocationCode == empSearch.SrchLocationCode);
            return query.ToList();
        }

        public List<Employee> GetEmployeeWithCodeLst(List<int> employeeCodes)
        {
            // Runs the same query as GetEmployeesByCodes.
            return GetEmployeesByCodes(employeeCodes);
        }

        public List<Employee> GetAll()
        {
            // Loads every employee, active or not, without tracking.
            return _context.Employees.AsNoTracking().ToList();
        }

        /// <summary>
        /// The next free employee code.
        /// </summary>
        public int GetNextEmployeeCode()
        {
            // Max over a nullable projection returns null on an empty table instead of throwing,
            // so the first code is 1; with a highest code of 120 the result is 121.
            return (_context.Employees.Max(e => (int?)e.EmployeeCode) ?? 0) + 1;
        }

        public IQueryable<Employee> GetEmployeesInSections(IEnumerable<string> selectedSections)
        {
            // Returns an unexecuted, tracked query that runs when the caller enumerates it, so the
            // context must still be alive then; selectedSections becomes an IN list.
            return _context.Employees.Where(e => selectedSections.Contains(e.SectionCode));
        }

        public double GetEmployeeBasicSalary(int empCode)
        {
            // A missing employee and a null salary both give 0.
            return _context.Employees.Where(e => e.EmployeeCode == empCode).Select(e => e.BasicSalary).FirstOrDefault() ?? 0;
        }

        public double? GetEmployeeStandardNet(int empCode)
        {
            // Unlike the basic salary, a null value stays null here.
            return _context.Employees.Where(e => e.EmployeeCode == empCode).Select(e => e.StandardNet).FirstOrDefault();
        }

        public List<Employee> GetEmpDataLst()
        {
            // Every active employee, untracked.
            return _context.Employees.AsNoTracking().Where(e => e.IsActive).ToList();
        }

        /// <summary>
        /// The code of an active employee with the new hire's name, 0 when there is none.
        /// </summary>
        public int EmployeeExists(WF_NewHireRequest request)
        {
            // Either name matching is enough; with no match FirstOrDefault on an int projection
            // gives 0, which is how "none" is reported. When several match, the first row the
            // database returns wins.
            return _context.Employees.Where(e => e.IsActive && (e.Name == request.Name || e.Arabic_Name == request.Arabic_Name))
                .Select(e => e.EmployeeCode).FirstOrDefault();
        }

        public IQueryable<Employee> GetAllQueryable()
        {
            // The raw tracked set, for callers to build further queries on.
            return _context.Employees;
        }

        #endregion

        #region Signer of an employee

        /// <summary>
        /// The employee code of the user of the given user type who signs for the employee (callers
        /// read it as an employee code, GetEmployeeByUserType): the given user when it has that
        /// type, otherwise an active user of the type in the employee's section (or
        /// otherSectionCode, or the sections under hirarchyCode). Null when there is none.
        /// </summary>
        public int? GetEmployeeType(int employeeId, int userType, int? userId, string hirarchyCode = "", string otherSectionCode = "")
        {
            // When the given user already has the requested type, its own employee code is
            // returned and no section search runs.
            if (userId.HasValue && _context.SecurityUsers.Any(u => u.SecurityUserCode == userId && u.UserTypeCode == userType))
                return _context.SecurityUsers.Where(u => u.SecurityUserCode == userId).Select(u => u.EmployeeCode).FirstOrDefault();
            // otherSectionCode overrides the employee's own section, but either is used only when
            // no hirarchyCode is given.
            string sectionCode = !string.IsNullOrEmpty(otherSectionCode) ? otherSectionCode : GetEmployeeSectionCode(employeeId);
            var users = _context.SecurityUsers.Where(u => u.IsActive && u.UserTypeCode == userType);
            // With a hierarchy code the test is reversed: a user qualifies when its SectionCode is
            // a prefix of hirarchyCode, so for "010203" users in "01", "0102" or "010203" all
            // qualify.
            users = !string.IsNullOrEmpty(hirarchyCode)
                ? users.Where(u => hirarchyCode.StartsWith(u.SectionCode))
                : users.Where(u => u.SectionCode == sectionCode);
            // No ordering is applied, so when several users qualify, which one is returned depends
            // on the database.
            return users.Select(u => u.EmployeeCode).FirstOrDefault();
        }

        public int? GetEmployeeTypeForClient(int employeeId, int userType, int? userId, string connection)
        {
            // Same order as GetEmployeeType, over the given connection string: a count above zero
            // means the given user has the type.
            if (userId.HasValue && DapperDataLayer.Query<int>(connection, "SELECT COUNT(1) FROM SecurityUser WHERE SecurityUserCode=@UserId AND UserTypeCode=@UserType",
                    new Dictionary<string, object> { { "UserId", userId }, { "UserType", userType } }).FirstOrDefault() > 0)
                return DapperDataLayer.Query<int?>(connection, "SELECT EmployeeCode FROM SecurityUser WHERE SecurityUserCode=@UserId",
                    new Dictionary<string, object> { { "UserId", userId } }).FirstOrDefault();
            // The fallback joins users to the employee's section in one query; this path has no
            // hierarchy or other-section option.
            return DapperDataLayer.Query<int?>(connection,
                "SELECT u.EmployeeCode FROM SecurityUser u INNER JOIN Employees e ON e.SectionCode = u.SectionCode WHERE e.EmployeeCode=@EmployeeCode AND u.UserTypeCode=@UserType AND u.IsActive=1",
                new Dictionary<string, object> { { "EmployeeCode", employeeId }, { "UserType", userType } }).FirstOrDefault();
        }

        /// <summary>
        /// Same as GetEmployeeType, for the section of the academic assignment.
        /// </summary>
        public int? GetEmployeeTypeAcadmicSection(int employeeId, int userType, int? userId, int assignmentCode)
        {
            // The assignment's section is read from the current branch's database.
            string sectionCode = DapperDataLayer.Query<string>(ConnectionManager.BranchConnectionString,
                "SELECT SectionCode FROM EmployeeAssignments WHERE AssignmentCode=@AssignmentCode",
                new Dictionary<string, object> { { "AssignmentCode", assignmentCode } }).FirstOrDefault();
            // A missing assignment gives an empty section code, which makes GetEmployeeType fall
            // back to the employee's own section.
            return GetEmployeeType(employeeId, userType, userId, otherSectionCode: sectionCode ?? string.Empty);
        }

        public int? GetEmployeeTypeBySection(int userType, int? userId, string sectionCode, string connection)
        {
            // Same user check as GetEmployeeTypeForClient.
            if (userId.HasValue && DapperDataLayer.Query<int>(connection, "SELECT COUNT(1) FROM SecurityUser WHERE SecurityUserCode=@UserId AND UserTypeCode=@UserType",
                    new Dictionary<string, object> { { "UserId", userId }, { "UserType", userType } }).FirstOrDefault() > 0)
                return DapperDataLayer.Query<int?>(connection, "SELECT EmployeeCode FROM SecurityUser WHERE SecurityUserCode=@UserId",
                    new Dictionary<string, object> { { "UserId", userId } }).FirstOrDefault();
            // The section is taken as given; no employee is involved.
            return DapperDataLayer.Query<int?>(connection,
                "SELECT EmployeeCode FROM SecurityUser WHERE SectionCode=@SectionCode AND UserTypeCode=@UserType AND IsActive=1",
                new Dictionary<string, object> { { "SectionCode", sectionCode }, { "UserType", userType } }).FirstOrDefault();
        }

        public int? GetEmployeeTypeBySection(int userType, int? userId, string sectionCode)
        {
            // EF form of the overload above, over the current context.
            if (userId.HasValue && _context.SecurityUsers.Any(u => u.SecurityUserCode == userId && u.UserTypeCode == userType))
                return _context.SecurityUsers.Where(u => u.SecurityUserCode == userId).Select(u => u.EmployeeCode).FirstOrDefault();
            return _context.SecurityUsers.Where(u => u.IsActive && u.UserTypeCode == userType && u.SectionCode == sectionCode)
                .Select(u => u.EmployeeCode).FirstOrDefault();
        }

        public int? GetEmployeeTypeByHirirarcyTrack(int employeeId, int userType, int? userId, HierarchyRequestTrackModel model)
        {
            // A null model passes two empty strings, so the lookup falls back to the employee's
            // own section.
            return GetEmployeeType(employeeId, userType, userId, model?.HirarchyCode ?? string.Empty, model?.SectionCode ?? string.Empty);
        }

        /// <summary>
        /// The user (with its employee) that the target user id names.
        /// </summary>
        public SecurityUser GetEmployeeTargetByUser(int? userId)
        {
            // Untracked user with its employee loaded; a null id matches no user and gives null.
            return _context.SecurityUsers.Include(u => u.EmployeeCodeNavigation).AsNoTracking().FirstOrDefault(u => u.SecurityUserCode == userId);
        }

        public SecurityUser GetEmployeeTargetByUser(int? userId, string connection)
        {
            // Plain columns only: unlike the EF overload, EmployeeCodeNavigation is not filled.
            return DapperDataLayer.Query<SecurityUser>(connection, "SELECT * FROM SecurityUser WHERE SecurityUserCode=@UserId",
                new Dictionary<string, object> { { "UserId", userId } }).FirstOrDefault();
        }

        public Employee GetEmployeeTargetByEmployee(int? employeeTypeId)
        {
            // Loads the employee's security users along with it, untracked.
            return _context.Employees.Include(e => e.SecurityUsers).AsNoTracking().FirstOrDefault(e => e.EmployeeCode == employeeTypeId);
        }

        public Employee GetEmployeeTargetByEmployee(int? employeeTypeId, string connection)
        {
            // Only the Employees columns are read; SecurityUsers stays unfilled.
            return DapperDataLayer.Query<Employee>(connection, "SELECT * FROM Employees WHERE EmployeeCode=@EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeTypeId } }).FirstOrDefault();
        }

        #endregion

        #region EmployeeInfo

        private static EmployeeInfo ToInfo(Employee e, Languages language)
        {
            // English_Name repeats Name, and EmployeeName is the only field that depends on the
            // language; section and position names are left for SetNames.
            return new EmployeeInfo
            {
                EmployeeCode = e.EmployeeCode,
                Name = e.Name,
                Arabic_Name = e.Arabic_Name,
                English_Name = e.Name,
                EmployeeName = language == Languages.Arabic ? e.Arabic_Name : e.Name,
                SectionCode = e.SectionCode,
                DepartmentCode = e.DepartmentCode,
                DivisionCode = e.DivisionCode,
                PositionCode = e.PositionCode,
                LocationCode = e.LocationCode,
                LevelCode = e.LevelCode,
                GeneralTypeCode = e.GeneralTypeCode,
                HiringDate = e.HiringDate,
                ContractExpireDate = e.ContractExpireDate,
                ContractCode = e.ContractCode,
                BranchId = e.BranchId,
                HirarchyCode = e.HirarchyCode,
                CostCenterCode = e.CostCenterCode,
                EMail = e.EMail
            };
        }

        public EmployeeInfo GetEmployeeInfo(int employeeId, string connection)
        {
            // Three separate queries on one connection string: the employee, then its section and
            // its position by code.
            var employee = DapperDataLayer.Query<Employee>(connection, "SELECT * FROM Employees WHERE EmployeeCode=@EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeId } }).FirstOrDefault();
            // A missing employee ends here, before the section and position lookups.
            if (employee == null)
                return null;
            // EmployeeName follows the application's current language here; the overload taking
            // LanguageId overwrites it afterwards.
            var info = ToInfo(employee, AppConfiguration.CurrentLanguage);
            var section = DapperDataLayer.Query<Section>(connection, "SELECT * FROM Sections WHERE SectionCode=@SectionCode",
                new Dictionary<string, object> { { "SectionCode", employee.SectionCode } }).FirstOrDefault();
            var position = DapperDataLayer.Query<Position>(connection, "SELECT * FROM Positions WHERE PositionCode=@PositionCode",
                new Dictionary<string, object> { { "PositionCode", employee.PositionCode } }).FirstOrDefault();
            // A missing section or position leaves its names null rather than failing.
            SetNames(info, section, position);
            return info;
        }

        /// <summary>
        /// The section and position names of the employee info (English and Arabic).
        /// </summary>
        private static void SetNames(EmployeeInfo info, Section section, Position position)
        {
            info.SectionName = section?.Name;
            info.SectionNameAr = section?.Arabic_Name;
            info.PositionName = position?.Name;
            info.PositionNameAr = position?.ArabicName;
        }

        /// <summary>
        /// The employee's data, from the given branch's database when branchId is set.
        /// </summary>
        public EmployeeInfo GetEmployeeInfo(int employeeId, Languages LanguageId, int branchId = 0)
        {
            // branchId 0 (the default), or a branch with no connection string, uses the context;
            // any other branch is read entirely over raw SQL.
            if (branchId > 0)
            {
                var connection = ConnectionManager.GetConnectionStringByBranch(branchId);
                if (!string.IsNullOrEmpty(connection))
                {
                    var info = GetEmployeeInfo(employeeId, connection);
                    if (info != null)
                        info.EmployeeName = LanguageId == Languages.Arabic ? info.Arabic_Name : info.Name;
                    return info;
                }
            }
            var employee = _context.Employees.AsNoTracking().FirstOrDefault(e => e.EmployeeCode == employeeId);
            if (employee == null)
                return null;
            var employeeInfo = ToInfo(employee, LanguageId);
            // Section and position come from two more untracked queries on the context.
            SetNames(employeeInfo, _context.Sections.AsNoTracking().FirstOrDefault(x => x.SectionCode == employee.SectionCode),
                _context.Positions.AsNoTracking().FirstOrDefault(x => x.PositionCode == employee.PositionCode));
            return employeeInfo;
        }

        /// <summary>
        /// WFDatabase is the workflow database of the current branch (the context's).
        /// </summary>
        public EmployeeInfo GetEmployeeInfo(int employeeId, Languages LanguageId, SharedKernel.Global.DatabaseType databaseType)
        {
            // No branch id is passed, so this always takes the context path.
            return GetEmployeeInfo(employeeId, LanguageId);
        }

        public EmployeeInfo GetEmployeeInfoForPromotionRequest(int employeeId, Languages LanguageId)
        {
            // Same result as GetEmployeeInfo on the current context.
            return GetEmployeeInfo(employeeId, LanguageId);
        }

        public EmployeeInfo GetDetailsEmployee(int employeeCode, Languages LanguageId)
        {
            var info = GetEmployeeInfo(employeeCode, LanguageId);
            if (info != null)
                info.UserId = _context.SecurityUsers.Where(u => u.EmployeeCode == employeeCode).Select(u => (int?)u.SecurityUserCode).FirstOrDefault();
            return info;
        }

        public EmployeeInfo GetHirarchyEmployeeInfo(int employeeId)
        {
            // Uses the application's current language.
            return GetEmployeeInfo(employeeId, AppConfiguration.CurrentLanguage);
        }

        /// <summary>
        /// Active employees matching every non-empty filter list.
        /// </summary>
        public List<EmployeeInfo> GetEmployeesList(byte locationCode, List<byte?> locationCodeList, List<string> divisionCodeList, List<string> departmentCodeList, List<string> sectionCodeList, List<string> positionCodeList, List<byte?> levelCodeList, string country, bool _isLocationMandatory)
        {
            var query = _context.Employees.AsNoTracking().Where(e => e.IsActive);
            // locationCode applies only when the location is mandatory; locationCodeList applies
            // whenever it is non-empty, and both can narrow together.
            if (_isLocationMandatory)
                query = query.Where(e => e.LocationCode == locationCode);
            // A null or empty list adds no filter; each non-empty list becomes an IN condition
            // ANDed with the others.
            if (locationCodeList != null && locationCodeList.Count > 0)
                query = query.Where(e => locationCodeList.Contains(e.LocationCode));
            if (divisionCodeList != null && divisionCodeList.Count > 0)
                query = query.Where(e => divisionCodeList.Contains(e.DivisionCode));
            if (departmentCodeList != null && departmentCodeList.Count > 0)
                query = query.Where(e => departmentCodeList.Contains(e.DepartmentCode));
            if (sectionCodeList != null && sectionCodeList.Count > 0)
                query = query.Where(e => sectionCodeList.Contains(e.SectionCode));
            if (positionCodeList != null && positionCodeList.Count > 0)
                query = query.Where(e => positionCodeList.Contains(e.PositionCode));
            if (levelCodeList != null && levelCodeList.Count > 0)
                query = query.Where(e => levelCodeList.Contains(e.LevelCode));
            var language = AppConfiguration.CurrentLanguage;
            // ToList runs the query first because ToInfo is plain C# that EF cannot translate; the
            // mapping then happens in memory.
            return query.ToList().Select(e => ToInfo(e, language)).ToList();
        }

        /// <summary>
        /// Active employees whose contract matches the code and the contract and expiry date
        /// ranges.
        /// </summary>
        public List<EmployeeInfo> GetEmployeesRenewContract(byte? contractCode, DateTime? contractFromDate, DateTime? contractToDate, DateTime? contractExpireFromDate, DateTime? contractExpireToDate, string country, int userId)
        {
            var query = _context.Employees.AsNoTracking().Where(e => e.IsActive);
            if (contractCode.HasValue)
                query = query.Where(e => e.ContractCode == contractCode);
            // Both contract bounds test ContractFromDate, each inclusively; a null bound leaves
            // that side open.
            if (contractFromDate.HasValue)
                query = query.Where(e => e.ContractFromDate >= contractFromDate);
            if (contractToDate.HasValue)
                query = query.Where(e => e.ContractFromDate <= contractToDate);
            // The expiry bounds test ContractExpireDate inclusively, so setting only
            // contractExpireToDate returns every active contract expiring on or before it, already
            // expired ones included.
            if (contractExpireFromDate.HasValue)
                query = query.Where(e => e.ContractExpireDate >= contractExpireFromDate);
            if (contractExpireToDate.HasValue)
                query = query.Where(e => e.ContractExpireDate <= contractExpireToDate);
            var language = AppConfiguration.CurrentLanguage;
            return query.ToList().Select(e => ToInfo(e, language)).ToList();
        }

        public List<EmployeeInfo> GetEmployeesByBranchId(int branchId, string country, bool isLocationMandatory, EmployeeSearch search)
        {
            // All employees of the branch, active or not.
            return EmployeesOfBranch(branchId, search, false);
        }

        public List<EmployeeInfo> GetEmployeesIsActiveByBranchId(int branchId, string country, bool isLocationMandatory, EmployeeSearch search)
        {
            // Only the branch's active employees.
            return EmployeesOfBranch(branchId, search, true);
        }

        private List<EmployeeInfo> EmployeesOfBranch(int branchId, EmployeeSearch search, bool activeOnly)
        {
            // Each filter is switched off by passing NULL, so one statement serves every search
            // combination, and a null search returns the whole branch; the name matches as a
            // substring of either name column.
            var employees = DapperDataLayer.Query<Employee>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT * FROM Employees WHERE (@ActiveOnly = 0 OR IsActive = 1) AND (@EmployeeCode IS NULL OR EmployeeCode=@EmployeeCode) AND (@SectionCode IS NULL OR SectionCode=@SectionCode) AND (@Name IS NULL OR Name LIKE '%' + @Name + '%' OR Arabic_Name LIKE '%' + @Name + '%')",
                new Dictionary<string, object>
                {
                    { "ActiveOnly", activeOnly },
                    { "EmployeeCode", search?.SrchEmployeeCode },
                    { "SectionCode", string.IsNullOrEmpty(search?.SrchSectionCode) ? null : search.SrchSectionCode },
                    { "Name", string.IsNullOrEmpty(search?.SrchName) ? null : search.SrchName }
                });
            var language = AppConfiguration.CurrentLanguage;
            // Dapper has already materialized the rows, so ToInfo maps them directly.
            return employees.Select(e => ToInfo(e, language)).ToList();
        }

        /// <summary>
        /// The salary items of the employee with their values, named in the language.
        /// </summary>
        public List<SalaryItem> GetEmployeeSalaryDetails(int? empCode, Languages LanguageId)
        {
            // Opens its own connection to the configured database and disposes it when the block
            // ends.
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // The aliases BandCode, ItemName and ItemValue are what Dapper maps onto
                // SalaryItem by name; only the name column is chosen by language. A null empCode
                // compares as NULL in SQL and returns no rows.
                return connection.Query<SalaryItem>(
                    "SELECT i.SalaryItemCode AS BandCode, " + (LanguageId == Languages.Arabic ? "i.Arabic_Name" : "i.Name") + " AS ItemName, s.Value AS ItemValue " +
                    "FROM EmployeeSalaryItems s INNER JOIN SalaryItems i ON i.SalaryItemCode = s.SalaryItemCode WHERE s.EmployeeCode=@EmployeeCode",
                    new { EmployeeCode = empCode }).ToList();
            }
        }

        #endregion

        #region Attendance

        /// <summary>
        /// Base of every attendance read: CONVERT(DATE) drops the time parts so whole days compare,
        /// a null toDate leaves the range open, and rows for the start period come back ordered by
        /// date.
        /// </summary>
        private List<TimeAttendance> Attendance(int employeeCode, DateTime fromDate, DateTime? toDate, int startPeriod)
        {
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                return connection.Query<TimeAttendance>(
                    "SELECT * FROM TimeAttendance WHERE EmployeeCode=@EmployeeCode AND StartPeriod=@StartPeriod AND CONVERT(DATE, AttendanceDate) >= CONVERT(DATE, @FromDate) AND (@ToDate IS NULL OR CONVERT(DATE, AttendanceDate) <= CONVERT(DATE, @ToDate)) ORDER BY AttendanceDate",
                    new { EmployeeCode = employeeCode, StartPeriod = startPeriod, FromDate = fromDate, ToDate = toDate }).ToList();
            }
        }

        private TimeAttendance AttendanceOfDay(int employeeCode, DateTime date, int startPeriod)
        {
            // The same date as both bounds selects that one day; when it has several rows, the
            // earliest AttendanceDate is used.
            return Attendance(employeeCode, date, date, startPeriod).FirstOrDefault();
        }

        public double GetEmployeeOverMinutes(int employeeCode, DateTime attendanceDate, int startPeriod)
        {
            // A day without a row gives 0.
            return AttendanceOfDay(employeeCode, attendanceDate, startPeriod)?.OverMinutes ?? 0;
        }

        public List<TimeAttendance> GetEmployeeAttendanceFromDate(int employeeCode, DateTime fromDate, int startPeriod)
        {
            // Open-ended: every row from fromDate on.
            return Attendance(employeeCode, fromDate, null, startPeriod);
        }

        /// <summary>
        /// The day's attendance; permissionReqId is set on it as the permission request it is read
        /// for.
        /// </summary>
        public TimeAttendance GetEmployeeAttendance(int employeeCode, DateTime requestDate, int startPeriod, long permissionReqId)
        {
            // The request id is set only on the returned object, not written to the database.
            var attendance = AttendanceOfDay(employeeCode, requestDate, startPeriod);
            if (attendance != null)
                attendance.PermissionRequestId = permissionReqId;
            return attendance;
        }

        public string GetEmployeeShiftType(int employeeCode, DateTime attendanceDate, int startPeriod)
        {
            // Null when the day has no row.
            return AttendanceOfDay(employeeCode, attendanceDate, startPeriod)?.ShiftType;
        }

        public int GetEmployeeAttendanceDaysCount(int employeeCode, DateTime fromDate, int startPeriod)
        {
            // Counts in memory the rows that have a time in; rows with a null or empty TimeIn are
            // not counted.
            return Attendance(employeeCode, fromDate, null, startPeriod).Count(a => !string.IsNullOrEmpty(a.TimeIn));
        }

        public EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime attendanceDate, int startPeriod)
        {
            var attendance = AttendanceOfDay(employeeCode, attendanceDate, startPeriod);
            // Never null: a missing day gives zero work and overtime minutes, with the date
            // stripped of its time.
            return new EmployeeOverTimeAttandace
            {
                EmployeeCode = employeeCode,
                AttendanceDate = attendanceDate.Date,
                WorkMinutes = attendance?.WorkMinutes ?? 0,
                OverTimeMinutes = attendance?.OverMinutes ?? 0
            };
        }

        public List<EmployeeOverTimeAttandace> GetEmployeeLstOverTimeMinutes(List<int> employeeIdz, DateTime requestDate, int startPeriod)
        {
            // One query per employee, in input order; an empty list gives an empty result.
            return employeeIdz.Select(id => GetEmployeeOverTimeMinutes(id, requestDate, startPeriod)).ToList();
        }

        /// <summary>
        /// True when the date is a day off of the employee's time schedule.
        /// </summary>
        public bool CheckDayOff(int employeeCode, DateTime overtimedate)
        {
            // Only the time schedule is consulted, not the attendance row.
            return CheckDayOffByTimeSchedule(employeeCode, overtimedate);
        }

        public bool CheckDayOffAttendance(int employeeCode, DateTime attendanceDate, int startPeriod)
        {
            // Unlike CheckDayOff, this reads the IsDayOff flag of the attendance row; a day with
            // no row counts as not off.
            return AttendanceOfDay(employeeCode, attendanceDate, startPeriod)?.IsDayOff ?? false;
        }

        public double GetEmployeeWorkMinutes(int employeeCode, DateTime attendanceDate, int startPeriod, out string acTimeIn, out string acTimeOut)
        {
            var attendance = AttendanceOfDay(employeeCode, attendanceDate, startPeriod);
            // With no row for the day both out values are null and the result is 0.
            acTimeIn = attendance?.TimeIn;
            acTimeOut = attendance?.TimeOut;
            return attendance?.WorkMinutes ?? 0;
        }

        public int? GetEmpHolidayCount(DateTime startDate, DateTime endDate, int employeeCode)
        {
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // BETWEEN is inclusive at both ends, and COUNT always returns a number, so the
                // result is never null.
                return connection.ExecuteScalar<int?>(
                    "SELECT COUNT(1) FROM Holidays WHERE CONVERT(DATE, HolidayDate) BETWEEN CONVERT(DATE, @StartDate) AND CONVERT(DATE, @EndDate)",
                    new { StartDate = startDate, EndDate = endDate });
            }
        }

        public int? GetEmpDayOffCount(DateTime startDate, DateTime endDate, int employeeCode)
        {
            int count = 0;
            // Both ends are inclusive: a Sunday-to-Saturday range checks seven days, and a start
            // after the end gives 0. Each day costs two queries, the schedule lookup and the
            // day-off count.
            for (var day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                if (CheckDayOffByTimeSchedule(employeeCode, day))
                    count++;
            }
            return count;
        }

        /// <summary>
        /// True when the week day of the date is a day off in the employee's time schedule
        /// (TimeScheduleDaysOff: TimeScheduleCode, DayOfWeek 0 = Sunday).
        /// </summary>
        public bool CheckDayOffByTimeSchedule(int employeeCode, DateTime overtimedate)
        {
            // An employee without a schedule, or a code with no employee, has no days off.
            var scheduleCode = _context.Employees.Where(e => e.EmployeeCode == employeeCode).Select(e => e.TimeScheduleCode).FirstOrDefault();
            if (!scheduleCode.HasValue)
                return false;
            using (var connection = SharedKernel.Global.ConnectionStringData.CreateConnection(ConnectionManager.GetConectionByConfig()))
            {
                // .NET's DayOfWeek also numbers Sunday as 0, so the cast matches the table's
                // convention; any row for the schedule and week day makes the date a day off.
                return connection.ExecuteScalar<int>(
                    "SELECT COUNT(1) FROM TimeScheduleDaysOff WHERE TimeScheduleCode=@TimeScheduleCode AND [DayOfWeek]=@DayOfWeek",
                    new { TimeScheduleCode = scheduleCode.Value, DayOfWeek = (int)overtimedate.DayOfWeek }) > 0;
            }
        }

        #endregion

        public void Dispose()
        {
            // A second call returns here because the first one cleared the field.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
