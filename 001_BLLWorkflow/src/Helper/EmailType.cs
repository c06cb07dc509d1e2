namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template codes of the reminder mails sent by the AutoApprovalRequest job.
    /// </summary>
    public enum EmailType
    {
        ReminderWaitingFirstLevel = 50,
        ReminderWaitingUpLevel = 51
    }
}
