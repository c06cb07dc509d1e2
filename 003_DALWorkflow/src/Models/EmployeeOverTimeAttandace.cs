/*
 * Per-day totals for one employee: the attendance date with the minutes worked and the overtime
 * minutes, both as doubles.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class EmployeeOverTimeAttandace
    {
        public int EmployeeCode { get; set; }
        public DateTime AttendanceDate { get; set; }
        public double WorkMinutes { get; set; }
        public double OverTimeMinutes { get; set; }
    }
}
