namespace Models.Workflow
{
    /// <summary>
    /// An approver's new amount for one time sheet request line.
    /// </summary>
    public class TimeSheetRequestDetailReqPropertyDto
    {
        public int TimeSheetRequestDetailCode { get; set; }
        public int MasterRequestCode { get; set; }
        public decimal? Amount { get; set; }
    }
}
