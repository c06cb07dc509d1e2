namespace Models.Workflow
{
    public class FingerPrintInProjectDto
    {
    }
}
