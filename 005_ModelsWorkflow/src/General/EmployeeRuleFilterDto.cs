/*
 * Names an employee rule filter in English and Arabic, with an active flag and the detail rows it
 * holds.
 */
using System.Collections.Generic;

namespace Models.Workflow.General
{
    public class EmployeeRuleFilterDto
    {
        public int EmployeeRuleFilterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
        public List<EmployeeRuleFilterDetailDto> EmployeeRuleFilterDetails { get; set; }
    }
}
