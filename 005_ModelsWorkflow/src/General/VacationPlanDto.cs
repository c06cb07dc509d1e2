/*
 * Plans vacation days for one employee in one month and year; Days is a double, so fractional days
 * fit.
 */
namespace Models.Workflow.General
{
    public class VacationPlanDto
    {
        public int VacationPlanCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public double Days { get; set; }
    }
}
