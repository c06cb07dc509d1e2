/*
 * Filters the employees of one CircularsDecisionCode, with optional nullable employee and
 * read-state filters.
 */
namespace Models.CircularsDecision
{
    public class CircularsDecisionEmployeeSearch
    {
        public int CircularsDecisionCode { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public bool? SrchIsRead { get; set; }
    }
}
