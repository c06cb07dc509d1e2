namespace DAL.Workflow
{
    /// <summary>
    /// ConfigKey of a ConfigParameter row; the code reads a setting by the member's name.
    /// </summary>
    public enum ConfigParameterKey
    {
        AlternateReceiveEmail,
        WhatsAppAlternateMobileNumber,
        SendWhatsAppMessageSetting,
        WF_SaveChangeMonthlyEffectsRequest,
        WFDeleteSignatureAndAddInRequestModified,
        WFLoanRequestDay,
        WFSelectLoanRequestDay,
        WFStartPeriodTransaction,
        WFMonthelyWorkingDays,
        WorkByPort465
    }
}
