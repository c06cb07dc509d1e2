namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The decision stored in a signature's Approved column.
    /// </summary>
    public enum SignatureActionStatus : byte
    {
        Pending = 0,
        approved = 1,
        refused = 2,
        Inverse = 3
    }
}
