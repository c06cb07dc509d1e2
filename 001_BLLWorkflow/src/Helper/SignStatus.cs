namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A penalty signer's decision: waiting (0), accept (1), refuse (2) or review (3).
    /// </summary>
    public enum SignStatus : byte
    {
        Waiting = 0,
        Accept = 1,
        Refuse = 2,
        Review = 3
    }
}
