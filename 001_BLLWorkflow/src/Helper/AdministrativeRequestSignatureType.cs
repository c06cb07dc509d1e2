namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A signer's decision: 0 pending, 1 approve, 2 refused, 3 inverse; Final picks the final
    /// approval mail.
    /// </summary>
    public enum AdministrativeRequestSignatureType : byte
    {
        Pending = 0,
        Approve = 1,
        Refused = 2,
        Inverse = 3,
        Final = 4
    }
}
