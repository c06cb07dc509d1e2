namespace DAL.Workflow.Enums
{
    /// <summary>
    /// A signature's Turn: pending with its signer, done, or waiting for earlier steps.
    /// </summary>
    public enum SignatoryTurn : byte
    {
        Current = 0,
        Done = 1,
        Waiting = 2
    }
}
