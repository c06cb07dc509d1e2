/*
 * Row in Emp_DelegationDetail attaching a delegation type id to the delegation named by
 * DelegationId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("Emp_DelegationDetail")]
    public class EmpDelegationDetail
    {
        [Key]
        public int DelegationDetailId { get; set; }
        public int DelegationId { get; set; }
        public int DelegationTypeId { get; set; }
    }
}
