namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of an HR financial payment request.
    /// </summary>
    public class WfFinancialPaymentHrRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
