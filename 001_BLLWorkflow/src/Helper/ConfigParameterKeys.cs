namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Keys of ConfigParameters, read by name.
    /// </summary>
    public enum ConfigParameterKeys
    {
        WFStartPeriodTransaction,
        WFMonthelyWorkingDays,
        WFDeleteSignatureAndAddInRequestModified,
        WFRequireActiveUserForPenaltyApproval,
        WFMaximumPenaltiesPerMonth,
        WFSelectLoanRequestDay,
        WFLoanRequestDay
    }
}
