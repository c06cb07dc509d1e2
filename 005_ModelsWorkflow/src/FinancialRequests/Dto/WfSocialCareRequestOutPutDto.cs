namespace Models.Workflow.FinancialRequests.Dto
{
    public class WfSocialCareRequestOutPutDto
    {
    }
}
