/*
 * Search filter for employee finger-area check points; every field is nullable, so each criterion
 * can be left unset.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.Models
{
    public class EmployeeFingerAreaPointSearchDto
    {
        public int? EmployeeCode { get; set; }
        public int? FingerAreaCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
