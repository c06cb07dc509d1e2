namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Request types (RequestTypeId of WF_RequestType) as the permission signatures name them.
    /// </summary>
    public enum RequestEnum
    {
        PermissionRequest = 2
    }
}
