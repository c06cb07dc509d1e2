namespace Models.Workflow.Enum
{
    public enum SignatureTurnEnum
    {
        // Turn 0 is the pending signature, 1 a taken one, 2 one whose turn has not come.
        SignatureTaken = 1,
        SignatureTakenNow = 1,
        SignatureNotPendingTurn = 2
    }
}
