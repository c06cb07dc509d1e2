/*
 * Links one employee to one finger area, with a flag for tracking.
 */
namespace Models.Workflow
{
    public class FingerAreaEmployeeDto
    {
        public int FingerAreaEmployeeCode { get; set; }
        public int FingerAreaCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsTracking { get; set; }
    }
}
