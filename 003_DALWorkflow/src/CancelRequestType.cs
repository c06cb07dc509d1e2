namespace DAL.Workflow
{
    /// <summary>
    /// MainType of a master request: the request itself or a request cancelling it.
    /// </summary>
    public enum CancelRequestType : byte
    {
        MainRequest = 0,
        CancelRequest = 1
    }
}
