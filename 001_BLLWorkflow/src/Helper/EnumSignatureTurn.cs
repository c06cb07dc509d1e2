namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A signature's Turn as the fingerprint request signatures name it: pending (0), acted on
    /// (Approved, 1) or not reached yet (Nothing, 2).
    /// </summary>
    public enum EnumSignatureTurn : byte
    {
        Pending = 0,
        Approved = 1,
        Nothing = 2
    }
}
