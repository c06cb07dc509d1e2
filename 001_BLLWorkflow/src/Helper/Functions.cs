namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Function (screen) codes checked for authorization and written to the log.
    /// </summary>
    public enum Functions
    {
        PenaltyScreen = 730,
        PenaltyApprove = 731,
        SignatureApprovalScreensPenality = 732
    }
}
