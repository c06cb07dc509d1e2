namespace DAL.Workflow
{
    /// <summary>
    /// Keys of ConfigParameters, read by name.
    /// </summary>
    public enum ConfigurationParameters
    {
        WFOverTimeFinalRequired,
        WFCanShowCost
    }
}
