namespace Models.Workflow.General
{
    public class FingerAreaProjectsDto
    {
    }
}
