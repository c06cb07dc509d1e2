namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mails sent outside a signature step (final approval, cancellation, deletion, power of
    /// attorney).
    /// </summary>
    public enum EmailTemplateCodes : byte
    {
        OverTimeMailFinal = 10,
        AddingCancellRequest = 12,
        DeleteReqRequestForHr = 13,
        AddingRequestAsPowerOfAttorney = 14
    }
}
