using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// A named choice of employees: an employee is in it when any of its details matches him.
    /// </summary>
    [Table("WF_EmployeeRuleFilter")]
    public class EmployeeRuleFilter
    {
        [Key]
        public int EmployeeRuleFilterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }

        [ForeignKey("EmployeeRuleFilterCode")]
        public virtual ICollection<EmployeeRuleFilterDetail> EmployeeRuleFilterDetails { get; set; } = new HashSet<EmployeeRuleFilterDetail>();
    }
}
