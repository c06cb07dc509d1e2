/*
 * Describes one task for an employee: a nullable task code, its date, notes, subject, and category
 * code and name.
 */
using System;

namespace Models.Workflow.General
{
    public class TaskDto
    {
        public int? TaskCode { get; set; }
        public DateTime Date { get; set; }
        public string Nots { get; set; }
        public string Supject { get; set; }
        public int EmployeeCode { get; set; }
        public int CategoryTaskCode { get; set; }
        public string CategoryTaskName { get; set; }
    }
}
