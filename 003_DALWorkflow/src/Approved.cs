namespace DAL.Workflow
{
    /// <summary>
    /// Action taken on a signature.
    /// </summary>
    public enum Approved : byte
    {
        Pending = 0,
        Approved = 1,
        Refused = 2,
        Inverse = 3
    }
}
