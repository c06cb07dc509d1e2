/*
 * Entry in an employee history list. It holds the request date, an approval value and its name, an
 * optional effect date, status and type text, and a time window as two TimeSpan values.
 */
using System;

namespace Models.Workflow
{
    /// <summary>
    /// One request in an employee's request history.
    /// </summary>
    public class EmployeeRequestHistoryDto
    {
        public int? EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public DateTime? EffectDate { get; set; }
        public string PermissionStatus { get; set; }
        public string PermissionType { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
    }
}
