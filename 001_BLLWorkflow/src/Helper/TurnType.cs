namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Turn of a new signature: the first signer's turn comes now, the later signers wait.
    /// </summary>
    public enum TurnType : byte
    {
        Before = 0,
        After = 2
    }
}
