namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// One line of a time sheet request.
    /// </summary>
    public class WfTimeSheetRequestDetailOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int TimeSheetRequestDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int MonthlyEffectTypeCode { get; set; }
        public decimal? Amount { get; set; }
    }
}
