namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A casual request with the user's section positions and the request's signers.
    /// </summary>
    public class CasualRequestAndSectionPositionSecurityUsersCustom
    {
        public CasualRequestDto CasualRequest { get; set; }
        public SectionPositionAndBudgetCustom SectionPositions { get; set; }
        public System.Collections.Generic.List<SecurityUserDto> SecurityUsers { get; set; }
    }
}
