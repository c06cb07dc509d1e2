namespace BLL.Workflow.Helper
{
    /// <summary>
    /// MainType of a request: the request itself or a request cancelling it.
    /// </summary>
    public enum RequestMainType : byte
    {
        Normal = 0,
        Cancelled = 1
    }
}
