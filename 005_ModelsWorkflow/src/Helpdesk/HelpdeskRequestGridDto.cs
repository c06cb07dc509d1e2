namespace Models.Workflow.Helpdesk
{
    public class HelpdeskRequestGridDto
    {
    }
}
