using System;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICompensationDayOfRequestRepo
    {
        /// <summary>
        /// True when the employee has a compensation day request, not refused, for that date.
        /// </summary>
        bool CheckExistRequestWithMission(int employeeId, DateTime date);
    }
}
