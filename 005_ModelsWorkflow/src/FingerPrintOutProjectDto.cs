namespace Models.Workflow
{
    public class FingerPrintOutProjectDto
    {
    }
}
