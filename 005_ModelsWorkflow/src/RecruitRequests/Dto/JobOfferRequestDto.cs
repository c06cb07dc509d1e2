namespace Models.Workflow.RecruitRequests.Dto
{
    public class JobOfferRequestDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
