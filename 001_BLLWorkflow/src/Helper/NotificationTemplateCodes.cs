namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mobile notification template codes of a request outside its signature steps.
    /// </summary>
    public enum NotificationTemplateCodes
    {
        RequestFirstSignatureNotification = 1
    }
}
