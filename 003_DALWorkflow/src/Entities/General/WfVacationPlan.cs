/*
 * Records how many days an employee plans to take in a given month and year. Days is a double, so
 * a value such as 2.5 fits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("WF_VacationPlan")]
    public class WfVacationPlan
    {
        [Key]
        public int VacationPlanCode { get; set; }
        public int EmployeeCode { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public double Days { get; set; }

        [ForeignKey("EmployeeCode")]
        public virtual Employee EmployeeCodeNavigation { get; set; }
    }
}
