namespace BLL.Workflow.Helper
{
    /// <summary>
    /// RandomPasswordStatus of a security user whose account is active.
    /// </summary>
    public enum DelivapStatus
    {
        DelivaporFawryActive = 1
    }
}
