/*
 * Row showing one employee's link to a CircularsDecision record and whether it was read; ReadDate
 * is nullable, so a row can leave it empty.
 */
using System;

namespace Models.CircularsDecision
{
    public class CircularsDecisionEmployeeGridDto
    {
        public int CircularsDecisionEmployeeCode { get; set; }
        public int CircularsDecisionCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public bool IsRead { get; set; }
        public DateTime? ReadDate { get; set; }
    }
}
