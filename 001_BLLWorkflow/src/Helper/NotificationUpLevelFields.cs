namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Model of one section of the up-level reminder mail template (EmailType.ReminderWaitingUpLevel).
    /// </summary>
    public class NotificationUpLevelFields
    {
        public string PendingCount { get; set; }
        public string RequestName { get; set; }
        public string RequestNameAr { get; set; }
        public string PendingFromHourCount { get; set; }
        public string PendingOnEmployee { get; set; }
        public string PendingOnEmployeeAr { get; set; }
    }
}
