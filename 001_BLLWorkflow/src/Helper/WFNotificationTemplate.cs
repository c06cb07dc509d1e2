namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types and mobile notification template codes of the penalty request.
    /// </summary>
    public enum WFNotificationTemplate
    {
        PenaltyApproveSendMail = 27,
        PenaltyRefuseSendMail = 28,
        PenaltyReviewSendMail = 29,
        PenaltyRequestApproved = 120,
        PenaltyRequestRefused = 121,
        PenaltyRequestHR = 122,
        SendPenaltyRequestApproved = 66,
        SendPenaltyRequestRefused = 67
    }
}
