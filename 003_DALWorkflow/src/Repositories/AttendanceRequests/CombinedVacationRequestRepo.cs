/*
 * Answers lookups on combined vacation requests: the requester's name in either language, and
 * whether an accepted vacation ends the day before or starts the day after a given permission
 * date.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CombinedVacationRequestRepo : ICombinedVacationRequestRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public string GetEmployeeName(int combinedVacationRequestId, bool isArabic)
        {
            // Picks Arabic_Name or Name depending on isArabic; null when the request id is
            // unknown.
            return _context.CombinedVacationRequests.Where(r => r.CombinedVacationRequestId == combinedVacationRequestId)
                .Select(r => isArabic ? r.EmployeeCodeNavigation.Arabic_Name : r.EmployeeCodeNavigation.Name)
                .FirstOrDefault();
        }

        /// <summary>
        /// The window is the whole previous calendar day. For example, a permission on day 10 at
        /// 14:00 matches accepted vacations whose ToDate falls on day 9 at any time.
        /// </summary>
        public bool CheckEmpHaveVacationBeforPermitionDate(DateTime permissionDate, int employeeId)
        {
            var dayBefore = permissionDate.Date.AddDays(-1);
            return _context.CombinedVacationRequests.Any(p => p.EmployeeId == employeeId
                && p.DepartmentApproval == (int)WorkflowEnums.WfDepartmentApprovalEnum.Accepted
                && p.ToDate >= dayBefore && p.ToDate < permissionDate.Date);
        }

        /// <summary>
        /// The window is the whole next calendar day: for a permission on day 10, FromDate must
        /// fall on day 11.
        /// </summary>
        public bool CheckEmpHaveVacationAfterPermitionDate(DateTime permissionDate, int employeeId)
        {
            var dayAfter = permissionDate.Date.AddDays(1);
            var twoDaysAfter = dayAfter.AddDays(1);
            return _context.CombinedVacationRequests.Any(p => p.EmployeeId == employeeId
                && p.DepartmentApproval == (int)WorkflowEnums.WfDepartmentApprovalEnum.Accepted
                && p.FromDate >= dayAfter && p.FromDate < twoDaysAfter);
        }
    }
}
