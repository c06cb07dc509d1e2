namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mobile notification template codes used by the fingerprint request signatures.
    /// </summary>
    public enum NotificationTemplates
    {
        MailSignatureRequest = 65,
        MailApprovedRequestAfterTrack = 66,
        MailRefusedRequestAfterTrack = 67,
        MobileFingerPrintRequestApprovedForEmp = 201,
        MobileFingerPrintRequestRefusedForEmp = 255
    }
}
