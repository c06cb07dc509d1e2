namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Email template types of the fingerprint request mails.
    /// </summary>
    public enum EmailTemplateType : byte
    {
        FingerPrintRequestEmpInserted = 24,
        FingerPrintRequestEmpApproved = 25,
        FingerPrintRequestEmpRefused = 26
    }
}
