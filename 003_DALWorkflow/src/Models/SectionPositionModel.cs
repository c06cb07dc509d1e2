namespace DAL.Workflow.Models
{
    /// <summary>
    /// A position held in a section, with the number of the section's active employees on it.
    /// </summary>
    public class SectionPositionModel
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public int EmployeesCount { get; set; }
    }
}
