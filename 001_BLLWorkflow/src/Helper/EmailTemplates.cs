namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types of the promotion request signatures.
    /// </summary>
    public enum EmailTemplates
    {
        PromotionRequest = 33,
        PromotionRequestRefused = 34,
        PromotionRequestReverse = 35
    }
}
