namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A signature's Turn: open for its signer (0), acted on (1), or not reached yet (2).
    /// </summary>
    public enum SignatureTurn : byte
    {
        OpenOrDefault = 0,
        Approved = 1,
        Complete = 1,
        NotPending = 2,
        UpComing = 2,
        Waiting = 2
    }
}
