namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// A social care request to store: the master request with its SocialCareRequestNavigations.
    /// </summary>
    public class WfSocialCareRequestSaveDto : WfMasterRequestDto
    {
    }
}
