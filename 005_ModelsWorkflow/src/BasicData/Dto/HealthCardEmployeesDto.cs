/*
 * Joins an employee's code, names and position code with one health card's number and issue place.
 * The three nullable dates let a row lack an issue date, an expiry date or an end-of-training
 * date.
 */
using System;

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// An employee with the health card he holds.
    /// </summary>
    public class HealthCardEmployeesDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string PositionCode { get; set; }
        public string CardNumber { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public DateTime? EndTrainingDate { get; set; }
    }
}
