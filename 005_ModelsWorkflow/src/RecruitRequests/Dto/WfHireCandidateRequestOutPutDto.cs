namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfHireCandidateRequestOutPutDto
    {
        public WfMasterRequestDto WFMasterRequestsCodeNavigation { get; set; }
    }
}
