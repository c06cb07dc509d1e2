namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfNewJobRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestsCodeNavigation { get; set; }
    }
}
