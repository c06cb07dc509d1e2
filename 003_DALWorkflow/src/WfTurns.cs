namespace DAL.Workflow
{
    /// <summary>
    /// Turn of a master request signature: whose move the signature waits for.
    /// </summary>
    public enum WfTurns : byte
    {
        SignaturePendingTurnOfOthers = 2,
        SignaturePendingYourTurn = 0,
        SignatureActionTaken = 1
    }
}
