/*
 * Row in Emp_DelegationSection attaching one string section code to the delegation named by
 * DelegationId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Emp_DelegationSection")]
    public class EmpDelegationSection
    {
        [Key]
        public int DelegationSectionId { get; set; }
        public int DelegationId { get; set; }
        public string SectionCode { get; set; }
    }
}
