namespace Models.Workflow
{
    /// <summary>
    /// One row of EmailNotificationLog: the result of one mail send.
    /// </summary>
    public class EmailNotificationLogDto
    {
        public long TransactionCode { get; set; }
        public int RequestTypeId { get; set; }
        public string ToUsers { get; set; }
        public string CCUsers { get; set; }
        public bool Status { get; set; }
        public string ErrorMessage { get; set; }
        public int AppModuleCode { get; set; }
        public int CreatedBy { get; set; }
    }
}
