/*
 * Links an employee code to a finger area code, with a per-link IsTracking flag. The same employee
 * can appear under several areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities.General
{
    [Table("FingerAreaEmployee")]
    public class FingerAreaEmployee
    {
        [Key]
        public int FingerAreaEmployeeCode { get; set; }
        public int FingerAreaCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsTracking { get; set; }
    }
}
