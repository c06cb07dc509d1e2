namespace Models.Workflow.General
{
    public class TaskSearchDto
    {
    }
}
