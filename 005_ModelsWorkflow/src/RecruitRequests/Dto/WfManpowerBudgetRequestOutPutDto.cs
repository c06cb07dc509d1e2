namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of a manpower budget request.
    /// </summary>
    public class WfManpowerBudgetRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
