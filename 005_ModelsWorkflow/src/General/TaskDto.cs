namespace Models.Workflow.General
{
    public class TaskDto
    {
    }
}
