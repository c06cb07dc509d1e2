namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// The details of a salary advance request.
    /// </summary>
    public class WfSalaryAdvanceRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
