namespace DAL.Workflow.Enums
{
    /// <summary>
    /// Mobile notification template codes of a signature: sent to the next signer, approved and
    /// refused.
    /// </summary>
    public enum NotificationTemplateEnum
    {
        NewRequest = 65,
        RequestApproval = 66,
        RequestRefuse = 67
    }
}
