namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mobile notification template codes of the promotion request signatures.
    /// </summary>
    public enum FirebaseNotificationTemplates
    {
        PromotionRequest = 210,
        PromotionRequestRefused = 211,
        ConfirmSignaturePromotionRequest = 212,
        DepartmentManagerApprovedPromotionRequest = 213,
        DepartmentManagerRefusedPromotionRequest = 214
    }
}
