namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// HelpdeskStatusCode of a helpdesk request, following the state of its work item.
    /// </summary>
    public enum HelpdeskStatus
    {
        New = 1,
        Active = 2,
        Resolved = 3,
        Closed = 4
    }
}
