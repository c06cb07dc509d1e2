namespace Models.Workflow.FinancialRequests.Dto
{
    public class WfSocialCareRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
