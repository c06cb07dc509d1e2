/*
 * One employee's attendance for a date and start period. It holds clock-in and clock-out times as
 * strings, worked and overtime minutes, shift type, day-off and holiday flags, and an optional
 * permission request id.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class TimeAttendance
    {
        public int EmployeeCode { get; set; }
        public DateTime AttendanceDate { get; set; }
        public int StartPeriod { get; set; }
        public string TimeIn { get; set; }
        public string TimeOut { get; set; }
        public double WorkMinutes { get; set; }
        public double OverMinutes { get; set; }
        public string ShiftType { get; set; }
        public bool IsDayOff { get; set; }
        public bool IsHoliday { get; set; }
        public long? PermissionRequestId { get; set; }
    }
}
