namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Model of the first-level reminder mail template (EmailType.ReminderWaitingFirstLevel).
    /// </summary>
    public class NotificationFirstLevelFields
    {
        public string PendingCount { get; set; }
        public string RequestName { get; set; }
        public string RequestNameAr { get; set; }
        public string PendingFromHourCount { get; set; }
        public string PendingToHourCount { get; set; }
    }
}
