namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of a reimbursement request.
    /// </summary>
    public class WfReimbursementRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
