namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// The state of a helpdesk request's work item and the latest comment for the customer.
    /// </summary>
    public class WorkItemStatus
    {
        public string Status { get; set; }
        public string CustomerComment { get; set; }
    }
}
