namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of a monthly effect request.
    /// </summary>
    public class WfMonthlyEffectsRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
