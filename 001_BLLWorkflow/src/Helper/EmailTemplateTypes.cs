namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types of the overtime request mails.
    /// </summary>
    public enum EmailTemplateTypes
    {
        NewOverTimeRequest = 7,
        OverTimeRequestApproved = 8,
        OverTimeRequestRefused = 9,
        OverTimeMailFinal = 10,
        OverTimeRequestFinal = 11
    }
}
