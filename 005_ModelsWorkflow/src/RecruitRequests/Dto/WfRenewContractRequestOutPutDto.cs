namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of a contract renewal request.
    /// </summary>
    public class WfRenewContractRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
