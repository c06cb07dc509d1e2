namespace DAL.Workflow.Enums
{
    /// <summary>
    /// Request types (RequestTypeId of WF_RequestType) as the permission signatures name them.
    /// </summary>
    public enum RequestTypeEnum
    {
        PermissionRequest = 2
    }
}
