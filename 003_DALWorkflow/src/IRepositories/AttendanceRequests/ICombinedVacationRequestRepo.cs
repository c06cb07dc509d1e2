using System;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationRequestRepo
    {
        string GetEmployeeName(int combinedVacationRequestId, bool isArabic);
        /// <summary>
        /// True when an approved vacation of the employee ends the day before the date.
        /// </summary>
        bool CheckEmpHaveVacationBeforPermitionDate(DateTime permissionDate, int employeeId);
        /// <summary>
        /// True when an approved vacation of the employee starts the day after the date.
        /// </summary>
        bool CheckEmpHaveVacationAfterPermitionDate(DateTime permissionDate, int employeeId);
    }
}
