namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A user's section with the positions held in it.
    /// </summary>
    public class SectionPositionAndBudgetCustom
    {
        public string SectionCode { get; set; }
        public System.Collections.Generic.List<BudgetPositionDto> Positions { get; set; }
    }
}
