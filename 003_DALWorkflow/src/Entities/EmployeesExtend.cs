/*
 * Entity for EmployeesExtend. Its key is the employee's code, so it extends one Employee row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("EmployeesExtend")]
    public class EmployeesExtend
    {
        [Key]
        public int EmployeeCode { get; set; }
    }
}
