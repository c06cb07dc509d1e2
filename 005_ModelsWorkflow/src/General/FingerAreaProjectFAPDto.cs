namespace Models.Workflow.General
{
    public class FingerAreaProjectFAPDto
    {
    }
}
