namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of a bonuses request.
    /// </summary>
    public class WfBonusesRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
