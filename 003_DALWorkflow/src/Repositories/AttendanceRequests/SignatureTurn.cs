namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Turn of a signature row of the attendance requests: pending with its signer (0), acted on
    /// (1), or not reached yet (2).
    /// </summary>
    internal enum SignatureTurn : byte
    {
        YourTurn = 0,
        ActionTaken = 1,
        NotYourTurn = 2
    }
}
