namespace DAL.Workflow.Enums
{
    /// <summary>
    /// A request's or signature's decision: pending, approved or refused.
    /// </summary>
    public enum RequestStatus
    {
        Pending = 0,
        Approve = 1,
        Refused = 2
    }
}
