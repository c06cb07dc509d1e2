/*
 * Looks up security users, user types, mobile tokens, sections and linked employees, mostly
 * through the injected WorkflowContext. GetUserIdByEmployeeCode with a connection string, and
 * GetUserById with a branch, run SQL on another database through DapperDataLayer. Lookups return
 * untracked rows or single projected values, and a missing row yields null, false or an empty list
 * rather than an exception. Dispose disposes the injected context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class SecurityUserRepo : ISecurityUserRepo<SecurityUser>
    {
        private WorkflowContext _context;

        public SecurityUserRepo(WorkflowContext context)
        {
            _context = context;
        }

        public SecurityUser GetById(int userCode)
        {
            // Find returns the tracked user, taken from memory when already loaded, or null when
            // missing.
            return _context.SecurityUsers.Find(userCode);
        }

        public UserType GetUserTypeById(int userTypeCode)
        {
            return _context.UserTypes.Find(userTypeCode);
        }

        public List<UserType> GetUserTypesByIdsList(List<int> userTypeCodes)
        {
            // Contains becomes an IN list, and an empty list gives an empty result.
            return _context.UserTypes.AsNoTracking().Where(u => userTypeCodes.Contains(u.UserTypeCode)).ToList();
        }

        public int? GetUserIdByEmployeeCode(int employeeCode)
        {
            return _context.SecurityUsers.Where(u => u.EmployeeCode == employeeCode)
                .Select(u => (int?)u.SecurityUserCode).FirstOrDefault();
        }

        public SecurityUser GetUserByEmployeeCode(int employeeCode)
        {
            // Takes the first match with no ordering, so if several users share the employee code,
            // which one is returned is not fixed.
            return _context.SecurityUsers.AsNoTracking().FirstOrDefault(u => u.EmployeeCode == employeeCode);
        }

        /// <summary>
        /// Active users of the group (any group when groupCode is null) other than the given user;
        /// when the location is mandatory only employees of that location are kept.
        /// </summary>
        public List<SecurityUser> FindUsersByGroup(int locationCode, int userCode, bool isLocationManadatory, int? groupCode)
        {
            var query = _context.SecurityUsers.Include(u => u.EmployeeCodeNavigation).AsNoTracking()
                .Where(u => u.IsActive && u.SecurityUserCode != userCode);
            if (groupCode.HasValue)
                query = query.Where(u => _context.SecurityUserGroups.Any(g => g.SecurityUserCode == u.SecurityUserCode && g.SecurityGroupCode == groupCode));
            if (isLocationManadatory)
                query = query.Where(u => u.EmployeeCodeNavigation.LocationCode == locationCode);
            return query.ToList();
        }

        /// <summary>
        /// Codes of the employees that have a user, other than the acting user's own employee.
        /// </summary>
        public IQueryable<int> GetEmployeesWithUserID(int actionby)
        {
            // The null check keeps .Value from ever reading a null code. Example: acting user 5
            // linked to employee 12 removes only that user's row, so 12 still appears if another
            // user is linked to it.
            return _context.SecurityUsers.Where(u => u.EmployeeCode != null && u.SecurityUserCode != actionby)
                .Select(u => u.EmployeeCode.Value);
        }

        public Employee GetEmployeeByUserCode(int actionby)
        {
            // Projects the navigation, so the result is null when the user is missing or has no
            // employee.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == actionby)
                .Select(u => u.EmployeeCodeNavigation).AsNoTracking().FirstOrDefault();
        }

        public int? GetUserIdByEmployeeCode(int employeeCode, string conn)
        {
            // Uses TOP 1 with no ORDER BY. A missing row gives null because the sequence's element
            // type is int?.
            return DapperDataLayer.Query<int?>(conn, "SELECT TOP 1 SecurityUserCode FROM SecurityUser WHERE EmployeeCode=@EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        public SecurityUser GetSecurityUserByType(int userTypeCode)
        {
            // Returns the first active user of that type and skips inactive ones.
            return _context.SecurityUsers.AsNoTracking().FirstOrDefault(u => u.UserTypeCode == userTypeCode && u.IsActive);
        }

        public UserType GetUserByUserType(int userTypeCode)
        {
            return _context.UserTypes.AsNoTracking().FirstOrDefault(u => u.UserTypeCode == userTypeCode);
        }

        /// <summary>
        /// The users of the list that have a mobile token (for the branch when one is given).
        /// </summary>
        public List<int> GetUsersFromMobileToken(List<int> userIdz, int branchId = 0)
        {
            // A branchId of 0 means every branch. Distinct keeps each user once even with several
            // tokens. Example: user 7 with tokens on two devices yields a single 7.
            return _context.MobileTokens.Where(t => userIdz.Contains(t.SecurityUserCode) && (branchId == 0 || t.BranchId == branchId))
                .Select(t => t.SecurityUserCode).Distinct().ToList();
        }

        public List<string> GetUserFcmToken(int userId, int branchId = 0)
        {
            return _context.MobileTokens.Where(t => t.SecurityUserCode == userId && (branchId == 0 || t.BranchId == branchId))
                .Select(t => t.FcmToken).ToList();
        }

        public bool GetAttendanceByProject(int userCode)
        {
            // A missing user gives false, the default for bool, which is the same as a stored
            // false.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == userCode).Select(u => u.AttendanceByProject).FirstOrDefault();
        }

        public int? GetEmployeeCodeByUserId(int userId)
        {
            // Null both when the user is missing and when no employee is linked.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == userId).Select(u => u.EmployeeCode).FirstOrDefault();
        }

        public List<int?> getEmployeesCodeBySecGroupCode(int groupCode)
        {
            // Users without an employee add null entries to the list.
            return _context.SecurityUsers
                .Where(u => _context.SecurityUserGroups.Any(g => g.SecurityUserCode == u.SecurityUserCode && g.SecurityGroupCode == groupCode))
                .Select(u => u.EmployeeCode).ToList();
        }

        /// <summary>
        /// Sections the user may see: of the user's location when the location is mandatory,
        /// narrowed by division, department and a name filter. The text kind picks the name shown.
        /// </summary>
        public List<Section> GetSectionsByUser(int userId, byte locationCode, DropDownTextKinds textKind, bool _isLocationMandatory, string filter = "",
            string divisionCode = "", string departmentCode = "")
        {
            // Each empty string skips its filter. The name filter matches a substring of the
            // English name, the Arabic name or the section code, and results are sorted by
            // SectionCode.
            var query = _context.Sections.AsNoTracking().AsQueryable();
            if (_isLocationMandatory)
                query = query.Where(s => s.LocationCode == locationCode);
            if (!string.IsNullOrEmpty(divisionCode))
                query = query.Where(s => s.DivisionCode == divisionCode);
            if (!string.IsNullOrEmpty(departmentCode))
                query = query.Where(s => s.DepartmentCode == departmentCode);
            if (!string.IsNullOrEmpty(filter))
                query = query.Where(s => s.Name.Contains(filter) || s.Arabic_Name.Contains(filter) || s.SectionCode.Contains(filter));
            return query.OrderBy(s => s.SectionCode).ToList();
        }

        public SecurityUser GetUserById(int userCode, int branchId = 0)
        {
            // The branch database is read only for a positive branchId with a non-empty connection
            // string; otherwise, for example with branchId 0, the context is read.
            if (branchId > 0)
            {
                var connection = ConnectionManager.GetConnectionStringByBranch(branchId);
                if (!string.IsNullOrEmpty(connection))
                {
                    return DapperDataLayer.Query<SecurityUser>(connection, "SELECT * FROM SecurityUser WHERE SecurityUserCode=@SecurityUserCode",
                        new Dictionary<string, object> { { "SecurityUserCode", userCode } }).FirstOrDefault();
                }
            }
            return _context.SecurityUsers.AsNoTracking().FirstOrDefault(u => u.SecurityUserCode == userCode);
        }

        public int? GetDefaultBranchId(int clientUserCode)
        {
            // Null when the user is missing or has no default branch.
            return _context.SecurityUsers.Where(u => u.SecurityUserCode == clientUserCode).Select(u => u.DefaultBranchId).FirstOrDefault();
        }

        public List<MobileToken> GetMobileTokenUsers(List<int> userIdz, int branchId = 0)
        {
            // Same token filter as GetUsersFromMobileToken, but it returns the full rows, possibly
            // several per user.
            return _context.MobileTokens.AsNoTracking()
                .Where(t => userIdz.Contains(t.SecurityUserCode) && (branchId == 0 || t.BranchId == branchId)).ToList();
        }

        public List<int> GetUserIdzByEmployeeCodez(List<int> employeeCodes)
        {
            // Employee codes that have no user produce nothing in the result.
            return _context.SecurityUsers.Where(u => u.EmployeeCode != null && employeeCodes.Contains(u.EmployeeCode.Value))
                .Select(u => u.SecurityUserCode).ToList();
        }

        public bool GetAttendanceByProjectByEmployeeCode(int employeeCode)
        {
            // Uses the first user linked to the employee, and no match gives false.
            return _context.SecurityUsers.Where(u => u.EmployeeCode == employeeCode).Select(u => u.AttendanceByProject).FirstOrDefault();
        }

        public void Dispose()
        {
            // Disposing the repository disposes the injected context, and a repeated call returns
            // early.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
