namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// One line of a time sheet request.
    /// </summary>
    public class WfTimeSheetRequestDetailOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
