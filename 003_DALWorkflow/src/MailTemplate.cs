namespace DAL.Workflow
{
    /// <summary>
    /// Email template types of the resignation and disclaimer mails, by the user type they go to.
    /// </summary>
    public enum MailTemplate
    {
        BeforTrackForYouAndNotification = 40,
        BeforeAuthorityForYouAndNotification = 41,
        BeforeAgenticAuthorityForYouAndNotification = 42,
        BeforTrackForNotification = 43,
        BeforeAuthorityForNotification = 44,
        BeforeAgenticAuthorityForNotification = 45
    }
}
