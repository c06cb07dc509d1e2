/*
 * Looks up security users, their user types, linked employees, sections and mobile push tokens,
 * and maps between user ids and employee codes in both directions. Several lookups take an
 * optional branchId defaulting to 0 or an explicit connection string, so the same calls can be
 * aimed at a given branch database. Lookups whose match may be absent return nullable codes, such
 * as the int? user and employee codes.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityUserRepo<TSecurityUser> : System.IDisposable
    {
        SecurityUser GetById(int userCode);

        UserType GetUserTypeById(int userTypeCode);
        List<UserType> GetUserTypesByIdsList(List<int> userTypeCodes);
        int? GetUserIdByEmployeeCode(int employeeCode);

        SecurityUser GetUserByEmployeeCode(int employeeCode);

        List<SecurityUser> FindUsersByGroup(int locationCode, int userCode, bool isLocationManadatory, int? groupCode);
        IQueryable<int> GetEmployeesWithUserID(int actionby);
        Employee GetEmployeeByUserCode(int actionby);

        /// <summary>
        /// Overload of GetUserIdByEmployeeCode that adds a caller-chosen connection string; a null
        /// result means no user id came back.
        /// </summary>
        int? GetUserIdByEmployeeCode(int employeeCode, string conn);

        SecurityUser GetSecurityUserByType(int userTypeCode);

        UserType GetUserByUserType(int userTypeCode);
        /// <summary>
        /// branchId defaults to 0 here and in the other token and user lookups that take it.
        /// </summary>
        List<int> GetUsersFromMobileToken(List<int> userIdz,int branchId = 0);
        List<string> GetUserFcmToken(int userId, int branchId = 0);
        bool GetAttendanceByProject(int userCode);
        int? GetEmployeeCodeByUserId(int userId);

        List<int?> getEmployeesCodeBySecGroupCode(int groupCode);
        /// <summary>
        /// The location code is a byte, so wider codes must be narrowed by the caller. filter,
        /// divisionCode and departmentCode default to empty strings.
        /// </summary>
        List<Section> GetSectionsByUser(int userId, byte locationCode, DropDownTextKinds textKind, bool _isLocationMandatory, string filter = "",
            string divisionCode = "", string departmentCode = "");

        SecurityUser GetUserById(int userCode, int branchId = 0);

        int? GetDefaultBranchId(int clientUserCode);
        List<MobileToken> GetMobileTokenUsers(List<int> userIdz, int branchId = 0);
        List<int> GetUserIdzByEmployeeCodez(List<int> employeeCodes);
        bool GetAttendanceByProjectByEmployeeCode(int employeeCode);
    }
}
