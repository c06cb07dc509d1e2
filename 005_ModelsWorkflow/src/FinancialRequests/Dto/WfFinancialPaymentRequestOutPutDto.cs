namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of a financial payment request.
    /// </summary>
    public class WfFinancialPaymentRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
