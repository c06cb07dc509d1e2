namespace BLL.Workflow.Helper
{
    /// <summary>
    /// A signature's Turn: pending with its signer, already acted on, or not reached yet.
    /// </summary>
    public enum SignatureTurnStatus : byte
    {
        YourTurn = 0,
        ActionTaken = 1,
        NotYourTurn = 2
    }
}
