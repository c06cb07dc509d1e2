namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Keys of ConfigParameters, read by name.
    /// </summary>
    public enum SystemConfigParams
    {
        ReadTimeAttandancePayRoll,
        WFWorkedAzure,
        RedirectLinkText,
        WFStartPeriodTransaction,
        Wf_DisplayVacationsBalanceDependsOnStartEndPeriod
    }
}
