namespace Models.Workflow.AdministrativeRequests
{
    /// <summary>
    /// MainType of a master request.
    /// </summary>
    public enum EnmMainType
    {
        General = 1,
    }
}
