/*
 * Entity for an employee delegation in Emp_Delegation, covering FromDate to ToDate. It links the
 * delegating employee and owns section and detail rows through their DelegationId column.
 * EmployeeId has no navigation here, while DelegatorId points to Employee.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Emp_Delegation")]
    public class EmpDelegation
    {
        [Key]
        public int DelegationId { get; set; }
        public int EmployeeId { get; set; }
        public int DelegatorId { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public byte RowStatusCode { get; set; }
        /// <summary>
        /// Only DelegatorId is tied to an Employee navigation.
        /// </summary>
        [ForeignKey("DelegatorId")]
        public virtual Employee DelegatorEmployee { get; set; }
        /// <summary>
        /// Both child collections are keyed on their DelegationId column and start empty, so
        /// children can be added before saving.
        /// </summary>
        [ForeignKey("DelegationId")]
        public virtual ICollection<EmpDelegationSection> EmpDelegationSections { get; set; } = new HashSet<EmpDelegationSection>();
        [ForeignKey("DelegationId")]
        public virtual ICollection<EmpDelegationDetail> EmpDelegationDetails { get; set; } = new HashSet<EmpDelegationDetail>();
    }
}
