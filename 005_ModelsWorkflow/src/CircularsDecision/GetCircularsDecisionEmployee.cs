/*
 * Query input for one employee's CircularsDecision items, optionally narrowed by type code and a
 * date range.
 */
using System;

namespace Models.CircularsDecision
{
    public class GetCircularsDecisionEmployee
    {
        public int EmployeeCode { get; set; }
        public int? CircularsDecisionTypeCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
