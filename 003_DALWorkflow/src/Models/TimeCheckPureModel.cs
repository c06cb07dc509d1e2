using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// One raw (unprocessed) check-in or check-out punch of an employee.
    /// </summary>
    public class TimeCheckPureModel
    {
        public int SerialAuto { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public DateTime? CheckTime { get; set; }
        public string CheckType { get; set; }

        /// <summary>
        /// The day of the punch (CheckTime without its time).
        /// </summary>
        public DateTime? MyDate => CheckTime?.Date;
    }
}
