namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Authorization (privilege) codes checked through the user's security groups.
    /// </summary>
    public enum Authorization
    {
        CanAddRequestAsPowerOfAttorney = 740,
        CanEditEarlierRequestDate = 741
    }
}
