/*
 * One row of an employee rule filter, tied to it by EmployeeRuleFilterCode: string codes for
 * division, department, section, position and cost center, plus an optional employee code.
 */
namespace Models.Workflow.General
{
    public class EmployeeRuleFilterDetailDto
    {
        public int EmployeeRuleFilterDetailCode { get; set; }
        public int EmployeeRuleFilterCode { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public string CostCenterCode { get; set; }
        public int? EmployeeCode { get; set; }
    }
}
