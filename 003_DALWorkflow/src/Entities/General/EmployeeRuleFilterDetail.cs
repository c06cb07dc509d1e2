using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// One rule of an employee filter: an employee matches it when every filled column equals his.
    /// </summary>
    [Table("WF_EmployeeRuleFilterDetail")]
    public class EmployeeRuleFilterDetail
    {
        [Key]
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
