namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A position of a section, with the number of the section's active employees on it.
    /// </summary>
    public class BudgetPositionDto
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public int EmployeesCount { get; set; }
    }
}
