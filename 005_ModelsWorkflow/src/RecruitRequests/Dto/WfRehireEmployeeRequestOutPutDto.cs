namespace Models.Workflow.RecruitRequests.Dto
{
    public class WfRehireEmployeeRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
