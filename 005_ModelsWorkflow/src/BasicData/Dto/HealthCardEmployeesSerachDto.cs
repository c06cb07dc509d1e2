using System;

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// Filters of the health card list; unset ones do not filter.
    /// </summary>
    public class HealthCardEmployeesSerachDto
    {
        public int? EmployeeCode { get; set; }
        public DateTime? ExpireDateFrom { get; set; }
        public DateTime? ExpireDateTo { get; set; }
    }
}
