namespace DAL.Workflow
{
    /// <summary>
    /// RequestStatus sent with a mobile notice of a master request.
    /// </summary>
    public enum mobileRequestStatus : byte
    {
        Pending = 0
    }
}
