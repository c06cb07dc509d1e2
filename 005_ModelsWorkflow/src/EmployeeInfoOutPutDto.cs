namespace Models.Workflow
{
    /// <summary>
    /// An employee's names and organisation names (mapped from DAL.Workflow.Models.EmployeeInfo).
    /// </summary>
    public class EmployeeInfoOutPutDto
    {
        public string Name { get; set; }
        public string PositionNameAr { get; set; }
        public string SectionName { get; set; }
        public string LocationName { get; set; }
        public string DepartmentName { get; set; }
    }
}
