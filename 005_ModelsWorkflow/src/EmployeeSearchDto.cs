/*
 * Employee search filters; any of them may be left null, including the nullable EmployeeCode and
 * FingerAreaCode.
 */
namespace Models.Workflow
{
    public class EmployeeSearchDto
    {
        public int? EmployeeCode { get; set; }
        public string Name { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string PositionCode { get; set; }
        public int? FingerAreaCode { get; set; }
    }
}
