namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of an employee assignment request.
    /// </summary>
    public class WfAssignmentRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
