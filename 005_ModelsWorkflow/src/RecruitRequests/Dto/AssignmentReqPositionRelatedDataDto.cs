namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A section with the positions held in it.
    /// </summary>
    public class AssignmentReqPositionRelatedDataDto
    {
        public string SectionCode { get; set; }
        public System.Collections.Generic.List<BudgetPositionDto> Positions { get; set; }
    }
}
