/*
 * Answers whether an employee already has a compensation day-off request on a given calendar day
 * that the department has not refused.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CompensationDayOfRequestRepo : ICompensationDayOfRequestRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public bool CheckExistRequestWithMission(int employeeId, DateTime date)
        {
            // Time of day is dropped and the next midnight is an exclusive bound, so a date of
            // 14:30 on day D matches compensation dates from 00:00 on D up to, but not including,
            // 00:00 on D+1; refused requests never count.
            var day = date.Date;
            var nextDay = day.AddDays(1);
            return _context.CompensationDayOfRequests.Any(p => p.EmployeeId == employeeId
                && p.CompensationDate >= day && p.CompensationDate < nextDay
                && p.DepartmentApproval != (int)WorkflowEnums.WfDepartmentApprovalEnum.Refused);
        }
    }
}
