/*
 * Holds one health card of an employee: its number, issue place, and issue, expiry and training
 * end dates. Each date is kept both as an optional DateTime and as a separate text column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    [Table("HealthCard")]
    public class HealthCard
    {
        [Key]
        public int HealthCardCode { get; set; }
        public int EmployeeCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}
