namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types of a signature: sent to the next signer, and the approved and refused
    /// notices.
    /// </summary>
    public enum NotificationTypes
    {
        signatoryRequestForApprovel = 1,
        signatoryRequestApproved = 2,
        signatoryRequestRefused = 3
    }
}
