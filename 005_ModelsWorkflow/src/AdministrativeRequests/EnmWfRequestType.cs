namespace Models.Workflow.AdministrativeRequests
{
    /// <summary>
    /// Request type codes (RequestTypeId of WF_RequestType) the request services default to.
    /// </summary>
    public enum EnmWfRequestType
    {
        Delegation = 74,
    }
}
