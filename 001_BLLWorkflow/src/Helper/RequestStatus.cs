namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The decision on a request or signature: 0 still under procedure (not acted on), 1 approved,
    /// 2 refused. The services name the same values differently, so each value has its aliases.
    /// </summary>
    public enum RequestStatus : byte
    {
        UnderProcedure = 0,
        NotPending = 0,
        Approved = 1,
        Refused = 2,
        Rejected = 2
    }
}
