namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Action codes of the scheduled job written to the log.
    /// </summary>
    public enum BasicDataAction
    {
        AutoApprovePromotionRequest = 721
    }
}
