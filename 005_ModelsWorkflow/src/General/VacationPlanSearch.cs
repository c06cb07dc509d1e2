/*
 * Searches vacation plans by a year, which is always set, with an optional month, employee and
 * section.
 */
namespace Models.Workflow.General
{
    public class VacationPlanSearch
    {
        public int Year { get; set; }
        public int? Month { get; set; }
        public int? EmployeeCode { get; set; }
        public string SectionCode { get; set; }
    }
}
